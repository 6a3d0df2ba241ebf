/*
 * Root behaviour of the settings window. ContentControllers register through AddContentController,
 * Apply calls each one's Apply in registration order, Cancel hides the window, and OK does both.
 * Start shows the first header tab's page.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class SettingsWindowBehaviour : MonoBehaviour
	{
		private List<ContentController> contentControllers = new List<ContentController>();

		public void AddContentController(ContentController contentController)
		{
			contentControllers.Add(contentController);
		}

		public void ClickOnCancel()
		{
			SettingsWindowTool.Visible = false;
		}

		public void ClickOnApply()
		{
			foreach (var contentController in contentControllers)
			{
				contentController.Apply();
			}
		}

		public void ClickOnOK()
		{
			ClickOnApply();
			ClickOnCancel();
		}

		private void Start()
		{
			// Calls the first HeaderToggle under Root/Header as if it were turned on; its Init
			// must already have run so it has its parent header.
			var header = transform.FindChild("Root/Header");
			header.GetComponentInChildren<HeaderToggle>().OnToggleValueChange(true);
		}
	}
}
