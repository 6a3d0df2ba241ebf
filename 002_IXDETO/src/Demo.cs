/*
 * Steps through an ordered list of stages that subclasses supply through GetStages, tracking the
 * current stage by index. LoadNextStage and LoadPreviousStage move the index, record the stage
 * name with the user action logger and return the stage. GetMeasureText and
 * CheckCurrentStageStatus describe where the current stage sits in the list. The base GetStages
 * returns null, so a subclass must override it before any of these calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class Demo : MonoBehaviour
{
    public enum StageStatus
    {
        LONELY_LAST_STAGE,
        MARRIED_LAST_STAGE,
        MARRIED_MIDDLE_STAGE,
        MARRIED_FIRST_STAGE
    }

    public class Stage
    {
        public string stageName = string.Empty;
        public string headerName = string.Empty;

        public string fsmName = "FSM";
        public string eventName;

        private GameObject fsmGameObject;

        /// <summary>
        /// Looks up the object named "logic" on first use and caches it. Unity's null comparison
        /// makes it search again once the cached object is destroyed.
        /// </summary>
        public GameObject FsmGameObject
        {
            get
            {
                if (fsmGameObject == null)
                {
                    fsmGameObject = GameObject.Find("logic");
                }
                return fsmGameObject;
            }
        }
    }

    private Stage currentStage;
    private int currentStageIndex;

    public Stage CurrentStage
    {
        get { return currentStage; }
        set { currentStage = value; }
    }

    public bool IsDone { get; set; }

    protected virtual List<Stage> GetStages()
    {
        return null;
    }

    public Stage LoadNextStage()
    {
        var stages = GetStages();
        // The first call always starts at index 0. Later calls advance by one; unlike
        // LoadPreviousStage, there is no wrap-around here.
        if (currentStage == null)
        {
            currentStageIndex = 0;
            currentStage = stages[currentStageIndex];
        }
        else
        {
            currentStageIndex += 1;
            currentStage = stages[currentStageIndex];
        }
        GUIManager.Instance.UserActionLogger.AddReviewedStageToCurrentDemoAction(currentStage.stageName);
        return currentStage;
    }

    public Stage LoadPreviousStage()
    {
        var stages = GetStages();
        if (currentStage == null)
        {
            currentStageIndex = 0;
            currentStage = stages[currentStageIndex];
        }
        else
        {
            // Wraps backwards: with three stages, index 0 becomes 3 and then 2, the last stage.
            if (currentStageIndex == 0)
            {
                currentStageIndex = stages.Count;
            }
            currentStageIndex -= 1;

            currentStage = stages[currentStageIndex];
        }
        GUIManager.Instance.UserActionLogger.AddReviewedStageToCurrentDemoAction(currentStage.stageName);
        return currentStage;
    }

    public string GetMeasureText()
    {
        var stages = GetStages();
        // The last-index check comes first, so a single-stage list gets this first label rather
        // than the index-0 label.
        if (currentStageIndex == stages.Count - 1)
        {
            return "ВЫХОД";
        }
        if (currentStageIndex == 0)
        {
            return "СТАРТ";
        }

        return "ДАЛЕЕ";
    }

    public StageStatus CheckCurrentStageStatus()
    {
        var stages = GetStages();
        // IndexOf matches by reference, since Stage does not override Equals. With three stages,
        // index 0 gives MARRIED_FIRST_STAGE, 1 gives MARRIED_MIDDLE_STAGE and 2 gives
        // MARRIED_LAST_STAGE; a one-stage list gives LONELY_LAST_STAGE.
        var idx = stages.IndexOf(CurrentStage);

        if (idx == stages.Count - 1)
        {
            if (idx == 0)
            {
                return StageStatus.LONELY_LAST_STAGE;
            }
            return StageStatus.MARRIED_LAST_STAGE;
        }

        if (idx == 0)
        {
            return StageStatus.MARRIED_FIRST_STAGE;
        }

        return StageStatus.MARRIED_MIDDLE_STAGE;
    }
}
