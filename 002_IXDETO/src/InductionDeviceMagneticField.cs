/*
 * Drives a field visual from an InductionDeviceMagnet. Each frame it caps the magnet's speed at
 * MAX_SPEED, scales it to 0 to 5 and gives it to every part as its animation speed. The magnet's
 * move-in and move-out events fade in the child renderers and the shell, and its standing event
 * fades them out. colorLevel is shared by both fades, so a new fade resumes from the alpha the
 * interrupted one reached. StartMoveIn, StartMoveOut, the scale setters and Reset are called from
 * outside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class InductionDeviceMagneticField : MonoBehaviour
{
	public InductionDeviceMagnet magnet;
	public InductionDeviceMagneticFieldPart[] parts;
	MeshRenderer[] childrenRenderers;
	public MeshRenderer shellRenderer;
	int colorLevel = 0;

	void Start ()
	{
		childrenRenderers = GetComponentsInChildren<MeshRenderer> ();
		
		// The handlers are added in Start, so magnet must be set by then. StopAllCoroutines ends
		// the opposite fade before the new one starts.
		magnet.onStartMoveIn += () => {
			StopAllCoroutines();
			StartCoroutine("ExpandAnimation");
		};

		magnet.onStartMoveOut += () => {
			StopAllCoroutines();
			StartCoroutine("ExpandAnimation");
		};

		magnet.onStartStanding += () => {
			StopAllCoroutines();
			StartCoroutine("FadeAnimation");
		};

	}
	
	void Update ()
	{
		float a = magnet.Speed < InductionDeviceMagnet.MAX_SPEED ? magnet.Speed : InductionDeviceMagnet.MAX_SPEED;
		// Half of MAX_SPEED gives 2.5, and speeds below zero are passed on without a lower limit.
		float b = 5.0f * (a / InductionDeviceMagnet.MAX_SPEED);

		foreach (InductionDeviceMagneticFieldPart part in parts)
		{
			part.Speed = b;
		}
	}

	public void StartMoveOut ()
	{
		foreach (InductionDeviceMagneticFieldPart part in parts)
		{
			part.StartMoveOut();
		}

	}

	public void StartMoveIn ()
	{
		foreach (InductionDeviceMagneticFieldPart part in parts)
		{
			part.StartMoveIn();
		}
	}

	IEnumerator FadeAnimation ()
	{
		// All arrows take the RGB of the first renderer found, and GetComponentsInChildren also
		// returns one on this object itself.
		Color co = childrenRenderers[0].material.color;
		Color shellCo = shellRenderer.material.color;

		// Alpha drops by 0.1 each frame, with the shell at a fifth of that: level 10 gives arrows
		// 1.0 and the shell 0.2.
		for (int i = colorLevel; i >= 0; i--)
		{
			foreach (MeshRenderer arrow in childrenRenderers)
			{
				arrow.material.color = new Color (co.r, co.g, co.b, i / 10.0f);
			}

			shellRenderer.material.color = new Color (shellCo.r, shellCo.g, shellCo.b, i / 10.0f * 0.2f);

			colorLevel = i;

			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator ExpandAnimation ()
	{
		Color co = childrenRenderers[0].material.color;
		Color shellCo = shellRenderer.material.color;

		for (int i = colorLevel; i <= 10; i++)
		{
			foreach (MeshRenderer arrow in childrenRenderers)
			{
				arrow.material.color = new Color (co.r, co.g, co.b, i / 10.0f);
			}

			shellRenderer.material.color = new Color (shellCo.r, shellCo.g, shellCo.b, i / 10.0f * 0.2f);

			colorLevel = i;

			yield return new WaitForEndOfFrame ();

		}
	}

	public void Set2XScale ()
	{
		transform.localScale = new Vector3 (0.07f, 0.1f, 0.1f);
		shellRenderer.transform.localScale = new Vector3 (2.2f, 2.2f, 2.1f);
	}

	public void Set1XScale ()
	{
		transform.localScale = new Vector3 (0.07f, 0.07f, 0.07f);
		shellRenderer.transform.localScale = new Vector3 (1.6f, 1.6f, 2.1f);
	}

	public void Reset ()
	{
		// Before Start has cached the renderers, Reset does nothing.
		if (childrenRenderers == null)
		{
			return;
		}

		colorLevel = 0;

		Color co = childrenRenderers[0].material.color;
		Color shellCo = shellRenderer.material.color;

		foreach (MeshRenderer arrow in childrenRenderers)
		{
			arrow.material.color = new Color (co.r, co.g, co.b, 0);
		}

		shellRenderer.material.color = new Color (shellCo.r, shellCo.g, shellCo.b, 0);
	}
}
