/*
 * Drop button that, on click, loads the tutorial scene through TutorialTools.
 */
using UnityEngine;
using IXDETO.Tutorial;

namespace IXDETO.ThreeGenUI.MenuButton
{
	public class TutorialButton : BaseDropButton
	{
		protected override void OnClick()
		{
			Debug.Log("OnClick TutorialButton");
			TutorialTools.LoadTutorialScene();
		}
	}
}
