/*
 * Cycles the sprite's colour from StartColor to EndColor and back, each direction taking one
 * second.
 */
using UnityEngine;

public class UISpriteLerp : MonoBehaviour
{
	public Color StartColor;
	public Color EndColor;
	private UISprite sprite;

	private void Start()
	{
		sprite = GetComponent<UISprite>();
	}

	private void Update()
	{
		if(sprite != null)
		{
			sprite.color = Color.Lerp(StartColor, EndColor, Mathf.PingPong(Time.time, 1));
		}
	}
}
