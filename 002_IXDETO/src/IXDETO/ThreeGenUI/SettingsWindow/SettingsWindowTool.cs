/*
 * Controls whether the settings window exists and is visible. Showing loads the
 * Settings/SettingsWindow prefab from Resources when no instance is held, or reactivates the held
 * one. Hiding deactivates and destroys it, so the next show builds fresh rows from current
 * settings.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class SettingsWindowTool : MonoBehaviour
	{
		public static bool Visible
		{
			get
			{
				return New;
			}
			set
			{
				New = value;
			}
		}

		private static bool Old
		{
			get => GUIManager.Instance.SettingsPanel.Visible;
			set => GUIManager.Instance.SettingsPanel.Visible = value;
		}

		private static bool New
		{
			// Reports false when no instance exists.
			get => Instance ? Instance.activeInHierarchy : false;
			set
			{
				if (value)
				{
					if (Instance)
					{
						Instance.SetActive(true);
					}
					else
					{
						Instance = InstantiateFromPrefab();
					}
				}
				else if (Instance)
				{
					// Destroy takes effect at the end of the frame, so deactivating first hides
					// the window at once.
					Instance.SetActive(false);
					Destroy(Instance);

					Instance = null;
				}
			}
		}

		private static GameObject Instance { get; set; }

		private static GameObject InstantiateFromPrefab()
		{
			var prefab = Resources.Load<GameObject>("Settings/SettingsWindow");
			return Instantiate(prefab);
		}
	}
}
