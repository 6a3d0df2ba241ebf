/*
 * Switches the visible content page: assigning a controller deactivates the previous one and
 * activates the new one. Null or destroyed values are ignored and leave the current page active.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class SettingsWindowHeader : MonoBehaviour
	{
		private ContentController currentContentController;

		public ContentController CurrentContentController
		{
			get => currentContentController;
			set
			{
				if (value)
				{
					if (currentContentController)
					{
						currentContentController.gameObject.SetActive(false);
					}

					currentContentController = value;
					currentContentController.gameObject.SetActive(true);
				}
			}
		}
	}
}
