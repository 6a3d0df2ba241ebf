/*
 * Shows and animates six stage objects in response to one-shot flags that Update polls. Each flag
 * runs its action and is then cleared. Within a frame, stop-all runs first, then play-all, then
 * hide-all, then the stage flags. A stage flag raised in the same frame as hide-all therefore
 * still ends up visible. Each stage reset puts the object at local origin and activates it. Most
 * stages also set a fixed scale and play the animation once, while stage three loops.
 */
using UnityEngine;

public class D0717Logic : MonoBehaviour

{
		public GameObject PrefabStage1;
		public GameObject PrefabStage2;
		public GameObject PrefabStage3;
		public GameObject PrefabStage4;

		public GameObject PrefabStage5;
		public GameObject PrefabStage6;
		public GameObject PrefabStage5ScaleObject;

		public bool ActivateStopStartAnimation = false;
		public bool ActivateStartAnimation = false;
		public bool ActivateCollapseAllObject = false;

		public bool ActivateSetStageOwn = false;
		public bool ActivateSetStageTwo = false;
		public bool ActivateSetStageThree = false;
		public bool ActivateSetStageFour = false;
		public bool ActivateSetStageFive = false;
		public bool ActivateSetStageSix = false;
		
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{

		if(ActivateStopStartAnimation)
		{
			SetStopStartAnimation();
			ActivateStopStartAnimation = false;
		}

		if (ActivateStartAnimation)
		{
			SetStartAnimation();
			ActivateStartAnimation = false;
		}
		
		if (ActivateCollapseAllObject)
		{
			CollapseAllObject();
			ActivateCollapseAllObject = false;
		}


			if (ActivateSetStageOwn)
			{
				SetNullPositionGameObject(PrefabStage1);
				
				// Default wrap mode plays the clip once; only stage three switches to Loop.
				PrefabStage1.GetComponent<Animation>().wrapMode = WrapMode.Default;

				PrefabStage1.GetComponent<Animation>().Play();

				ActivateSetStageOwn = false;
			}
			
			if (ActivateSetStageTwo)
			{
				SetNullPositionGameObject(PrefabStage2);
				// Stage two is scaled to 0.7, stage four to 4 and stage six to 1, each applied on
				// every activation.
				PrefabStage2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

				PrefabStage2.GetComponent<Animation>().wrapMode = WrapMode.Default;
				PrefabStage2.GetComponent<Animation>().Play();
				
				ActivateSetStageTwo = false;
			}
			
			if (ActivateSetStageThree)
			{
				SetNullPositionGameObject(PrefabStage3);
				
				PrefabStage3.GetComponent<Animation>().wrapMode = WrapMode.Loop;
				PrefabStage3.GetComponent<Animation>().Play();
				
				ActivateSetStageThree = false;
			}
			
			if (ActivateSetStageFour)
			{
				SetNullPositionGameObject(PrefabStage4);
				PrefabStage4.transform.localScale = new Vector3(4f, 4f, 4f);

				PrefabStage4.GetComponent<Animation>().wrapMode = WrapMode.Default;
				PrefabStage4.GetComponent<Animation>().Play();
				
				ActivateSetStageFour = false;
			}

			if (ActivateSetStageFive) {
				// The separate scale object, not PrefabStage5, is moved to origin and scaled to 2,
				// while PrefabStage5 is activated and animated.
				SetNullPositionGameObject (PrefabStage5ScaleObject);
				PrefabStage5.SetActive(true);
				PrefabStage5ScaleObject.transform.localScale= new Vector3(2f, 2f, 2f);
				
				PrefabStage5.GetComponent<Animation> ().wrapMode = WrapMode.Default;
				PrefabStage5.GetComponent<Animation> ().Play ();
				
				ActivateSetStageFive = false;
			}

			if (ActivateSetStageSix) {
				SetNullPositionGameObject (PrefabStage6);
				PrefabStage6.transform.localScale= new Vector3(1f, 1f, 1f);
				
				PrefabStage6.GetComponent<Animation> ().wrapMode = WrapMode.Default;
				PrefabStage6.GetComponent<Animation> ().Play ();
				
				ActivateSetStageSix = false;
			}
			
	}

	/// <summary>
	/// Resets wrap mode to Default and stops the animation on all six stages, without hiding them.
	/// </summary>
	void SetStopStartAnimation()
	{
		PrefabStage1.GetComponent<Animation>().wrapMode = WrapMode.Default;
		PrefabStage1.GetComponent<Animation>().Stop();
		
		PrefabStage2.GetComponent<Animation>().wrapMode = WrapMode.Default;
		PrefabStage2.GetComponent<Animation>().Stop();

		PrefabStage3.GetComponent<Animation>().wrapMode = WrapMode.Default;
		PrefabStage3.GetComponent<Animation>().Stop();

		PrefabStage4.GetComponent<Animation>().wrapMode = WrapMode.Default;
		PrefabStage4.GetComponent<Animation>().Stop();

		PrefabStage5.GetComponent<Animation>().wrapMode = WrapMode.Default;
		PrefabStage5.GetComponent<Animation>().Stop();

		PrefabStage6.GetComponent<Animation>().wrapMode = WrapMode.Default;
		PrefabStage6.GetComponent<Animation>().Stop();
	}

	/// <summary>
	/// Repositions and activates stage one without touching its animation.
	/// </summary>
	void SetStageOwn()
	{
		SetNullPositionGameObject(PrefabStage1);
	}
	
	/// <summary>
	/// Every stage activation goes through here: local position zero, then SetActive(true).
	/// </summary>
	void SetNullPositionGameObject(GameObject gObject)
	{
		gObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		gObject.SetActive(true);
	}
	
	/// <summary>
	/// Hides all six stages, leaving their animation state as it is.
	/// </summary>
	void CollapseAllObject()
	{
		PrefabStage1.SetActive(false);
		PrefabStage2.SetActive(false);
		PrefabStage3.SetActive(false);
		PrefabStage4.SetActive(false);
		PrefabStage5.SetActive(false);
		PrefabStage6.SetActive(false);
	}

	/// <summary>
	/// Plays each stage's default clip with whatever wrap mode was last set.
	/// </summary>
	void SetStartAnimation()
	{
		PrefabStage1.GetComponent<Animation>().Play();
		PrefabStage2.GetComponent<Animation>().Play();
		PrefabStage3.GetComponent<Animation>().Play();
		PrefabStage4.GetComponent<Animation>().Play();
		PrefabStage5.GetComponent<Animation>().Play();
		PrefabStage6.GetComponent<Animation>().Play();
	}
}
