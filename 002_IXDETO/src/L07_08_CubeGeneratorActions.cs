/*
 * PlayMaker action that drives a GenerateCubs component through the options chosen in the base
 * class: Generate, Build and Dislocate. Generate reports success or failure at once and finishes.
 * Build and Dislocate report failure at once. On success they instead subscribe a handler that
 * raises the success event when the component signals completion, and the state keeps running.
 * OnExit removes those handlers. Each option maps to one success event field and one failure event
 * field.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;
using System.Collections.Generic;

[ActionCategory("L0708")]
public class L07_08_CubeGeneratorActions : ParentActions {

    public FsmGameObject cubeGeneratorObject;

    public FsmEvent successGenerateEvent;
    public FsmEvent failureGenerateEvent;

    public FsmEvent successBuildEvent;
    public FsmEvent failureBuildEvent;

    public FsmEvent successDislocateEvent;
    public FsmEvent failureDislocateEvent;

    /// <summary>
    /// These handlers are kept so that OnExit can remove exactly the delegate that OnEnter added.
    /// </summary>
    private Action buildSuccesAction, dislocateSuccessAction;
    private string[] options;
    private Dictionary<string, OptionInfo> optionsInfo;

    public L07_08_CubeGeneratorActions()
    {
        // Indexes from GetChoicedIndexes are looked up in this array, so 0 means Generate, 1 means
        // Build and 2 means Dislocate.
        options = new string[] { "Generate", "Build", "Dislocate" };
        Dictionary<string, OptionInfo> optionsInfo = new Dictionary<string, OptionInfo>();
        // Each entry lists, as strings, the names of that option's success and failure event
        // fields.
        optionsInfo.Add("Generate", new OptionInfo("Generate", new string[] { "successGenerateEvent", "failureGenerateEvent" }));
        optionsInfo.Add("Build", new OptionInfo("Build", new string[] { "successBuildEvent", "failureBuildEvent" }));
        optionsInfo.Add("Dislocate", new OptionInfo("Dislocate", new string[] { "successDislocateEvent", "failureDislocateEvent" }));
        this.optionsInfo = optionsInfo;
    }

	public override void OnEnter () {

        // Chosen options run in array order, so when Generate and Build are both chosen,
        // generation happens first.
        foreach (int i in GetChoicedIndexes())
        {
            string currentOption = options[i];
            if (currentOption == "Generate")
            {
                this.Generate();
            }

            if (currentOption == "Build")
            {
                this.BuildOnEnter();
            }

            if (currentOption == "Dislocate")
            {
                this.DislocateOnEnter();
            }
        }

	}

	public override void OnExit () {

        // Only Build and Dislocate hold subscriptions, so Generate needs no exit step.
        foreach (int i in GetChoicedIndexes())
        {
            string currentOption = options[i];

            if (currentOption == "Build")
            {
                this.BuildOnExit();
            }

            if (currentOption == "Dislocate")
            {
                this.DislocateOnExit();
            }
        }

	}

	private void Generate () {

		GenerateCubs script = this.cubeGeneratorObject.Value.GetComponent<GenerateCubs>();

        // A missing component counts as a failure.
        if (script == null)
        {
			if (this.failureGenerateEvent != null)
            this.Fsm.Event(this.failureGenerateEvent);
			this.Finish();
			return;
        }

		bool isSuccess = script.Generate();

		if (isSuccess)
        {
			if (this.successGenerateEvent != null)
            this.Fsm.Event(this.successGenerateEvent);
        }
		else
        {
            if(failureGenerateEvent != null)
			this.Fsm.Event(this.failureGenerateEvent);
        }

		this.Finish();
	}

	private void BuildOnEnter () {

		GenerateCubs script = this.cubeGeneratorObject.Value.GetComponent<GenerateCubs>();

        if (script == null)
        {
			if (this.failureBuildEvent != null)
            this.Fsm.Event(this.failureBuildEvent);
			this.Finish();
			return;
        }

		bool isSuccess = script.Build();

		if (isSuccess )
        {
			if (this.successBuildEvent != null)
			{
                // The success event is sent only when the component raises buildComplete, not when
                // Build returns.
                this.buildSuccesAction = () =>
                {
                    this.Fsm.Event(this.successBuildEvent);
                };

                script.buildComplete += this.buildSuccesAction;
            }
        }
		else
        {
			if(this.failureBuildEvent != null)
            this.Fsm.Event(this.failureBuildEvent);
			// Only the failure path finishes here; a successful build leaves the state running
			// while it waits.
			this.Finish();
        }

	}

	private void BuildOnExit () {

		GenerateCubs script = this.cubeGeneratorObject.Value.GetComponent<GenerateCubs>();

        if (script != null && this.buildSuccesAction != null)
        {
            script.buildComplete -= this.buildSuccesAction;
        }

        // The field is cleared in every case, so a later exit cannot remove a stale handler.
        this.buildSuccesAction = null;
    }
	private void DislocateOnEnter () {

		GenerateCubs script = this.cubeGeneratorObject.Value.GetComponent<GenerateCubs>();

        if (script == null)
        {
			if (this.failureDislocateEvent != null)
            this.Fsm.Event(this.failureDislocateEvent);
			this.Finish();
			return;
        }

		// As with Build, a true result only subscribes a handler, and the success event waits for
		// dislocateComplete.
		bool isSuccess = script.OnStartPositions();

		if (isSuccess )
        {
			if (this.successDislocateEvent != null)
			{
                this.dislocateSuccessAction = () =>
                {
                    this.Fsm.Event(this.successDislocateEvent);
                };

                script.dislocateComplete += this.dislocateSuccessAction;
            }
        }
		else
        {
			if(this.failureDislocateEvent != null)
            this.Fsm.Event(this.failureDislocateEvent);
			this.Finish();
        }
	}

	private void DislocateOnExit () {

		GenerateCubs script = this.cubeGeneratorObject.Value.GetComponent<GenerateCubs>();

        if (script != null && this.dislocateSuccessAction != null)
        {
            script.dislocateComplete -= this.dislocateSuccessAction;
        }

        // The reset makes a repeated exit do nothing.
        this.dislocateSuccessAction = null;
	}

    /// <summary>
    /// These overrides return the option list and the event mapping built in the constructor.
    /// </summary>
    public override string[] OPTIONS()
    {
        return options;
    }

    public override Dictionary<string, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
