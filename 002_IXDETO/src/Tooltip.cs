/*
 * Shows a text tooltip next to a hovered object. TooltipHandle waits for the object's required
 * hover time. If the mouse is still over the object and it has hint text, the tooltip is placed at
 * the mouse position in that object's local space, its text is wrapped through ResizableLabel, the
 * background sprite is sized to fit, and it fades in. Update hides the tooltip once the mouse
 * leaves the current object. SetCurrentTooltipableObject must be called before TooltipHandle runs.
 */
using System.Collections;
using UnityEngine;

public class Tooltip : MonoBehaviour, GUIManager.IGUIComponent
{
	private ITooltipable tooltipableObject = null;
	private void Start()
	{}

	private void Update()
	{
		if(tooltipableObject != null && !tooltipableObject.IsMouseOver() && IsVisible())
			SetVisible(false);
	}

	public int ShowTooltip(string text, Vector3 coord, GameObject parent)
	{
		return ShowTooltip(text, coord, parent, 0);
	}

	public int ShowTooltip(string text, Vector3 coord, GameObject parent, float timeToShowing)
	{
		GetComponent<UILabel>().text = text;
		// Parenting to the target first makes coord a position in the target's local space.
		// Reparenting to the target's parent then keeps that world position while detaching the
		// tooltip from the target itself.
		gameObject.transform.parent = parent.transform;
		gameObject.transform.localPosition = coord;
		gameObject.transform.parent = parent.transform.parent;

		if(timeToShowing == 0)
			SetVisible(true);
		else
		{
			SetVisible(true);

			UISprite backgroundSprite = GetComponentInChildren<UISprite>();
			backgroundSprite.color = Color.clear;

			UILabel textLabel = GetComponent<UILabel>();
			textLabel.color = Color.clear;
			StartCoroutine(ShowingAnimation(timeToShowing));
		}

		var label = GetComponent<ResizableLabel>();
		label.SetText(text);

		var component = GetComponentInChildren<UISprite>();
		// Ten pixels of padding are added, so a 200×30 label gets a 210×40 background.
		component.width = label.RealWidth() + 10;
		component.height = label.RealHeight() + 10;

		return 0;
	}

	public void SetVisible(bool visible)
	{
		gameObject.SetActive(visible);
	}

	public bool IsVisible()
	{
		return gameObject.active;
	}

	IEnumerator ShowingAnimation(float timeToShowing)
	{
		float currentTime = 0;
		SetVisible(true);
		while(currentTime < timeToShowing)
		{
			// Progress advances 0.01 per step, so a 0.2 fade takes about 20 steps from fully clear
			// to white background and black text.
			float period = 0.01f;
			GetComponentInChildren<UISprite>().color = Color.Lerp(Color.clear, Color.white, currentTime / timeToShowing);
			GetComponent<UILabel>().color = Color.Lerp(Color.clear, Color.black, currentTime / timeToShowing);
			currentTime += period;
			yield return new WaitForSeconds(period);
		}
	}

	public void SetCurrentTooltipableObject(ITooltipable _tooltipableObject)
	{
		tooltipableObject = _tooltipableObject;
	}

	public IEnumerator TooltipHandle()
	{
		yield return new WaitForSeconds(tooltipableObject.GetNeedTimeToFixed());
		if(tooltipableObject.IsMouseOver() && !string.IsNullOrEmpty(tooltipableObject.GetHintText()))
		{
			yield return ShowTooltip(tooltipableObject.GetHintText(), GetMousePositionOnWidget(), tooltipableObject.GetTooltipableGameObject(), 0.2f);
		}
	}

	private Vector3 GetMousePositionOnWidget()
	{
		Vector2 mousePosition = Input.mousePosition;
		Camera cam = NGUITools.FindCameraForLayer(tooltipableObject.GetTooltipableGameObject().layer);
		Vector3 pos = cam.ScreenToWorldPoint(mousePosition);
		return tooltipableObject.GetTooltipableGameObject().transform.worldToLocalMatrix.MultiplyPoint3x4(pos);
	}

	public void Default()
	{
		SetVisible(false);
	}
}
