/*
 * Base for components that show or hide an object by activating it; subclasses can override
 * GetGameObject to target another object.
 */
using UnityEngine;

public class VisibleComponent : MonoBehaviour
{
	void Start()
	{

	}
	void Update ()
	{
	}

	protected void _SetVisible(bool visible)
	{
		if(visible)
			Show();
		else
			Hide();
	}

	void Hide()
	{
		GetGameObject().SetActive(false);
	}

	void Show()
	{
		GetGameObject().SetActive(true);
	}

	protected virtual GameObject GetGameObject()
	{
		return gameObject;
	}
}
