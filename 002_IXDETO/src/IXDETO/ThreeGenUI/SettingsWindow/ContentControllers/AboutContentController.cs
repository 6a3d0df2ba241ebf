/*
 * On Init, registers like any other page, then instantiates the AboutContentLayout prefab from
 * Resources as a child, keeping its local layout values. It then makes the layout group stretch
 * children to fill width and height.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.ContentControllers
{
	public class AboutContentController : ContentController {
        public override void Init()
        {
            base.Init();
            RectTransform newContent = Instantiate(Resources.Load("Settings/AboutContentLayout") as GameObject).GetComponent<RectTransform>();
            newContent.SetParent(transform, false);
            GetComponent<VerticalLayoutGroup>().childForceExpandHeight = true;
            GetComponent<VerticalLayoutGroup>().childForceExpandWidth = true;
        }
	}
}
