using UnityEngine;

public class ComponentButtonPanelController : MonoBehaviour {

	public float AdditionHorizontalPixelOffset;

	private UITable table;
	private ComponentButton[] allButton;
	private UIAnchor anchor;

	private void Awake() {
		table = GetComponent<UITable>();
		allButton = GetComponentsInChildren<ComponentButton>(true);
		anchor = GetComponent<UIAnchor>();
		foreach (ComponentButton button in allButton) {
			// Any listener already present is replaced, so each button reports only to this panel.
			if (button.onVisibleChange != null) {
				button.onVisibleChange = OnVisibleChange;
			} else {
				button.onVisibleChange += OnVisibleChange;
			}
		}
	}

	/// <summary>
	/// Keeps the panel's lower-left corner fixed, whatever number of buttons is visible.
	/// </summary>
	private void OnVisibleChange(bool visible = false) {
		// Делаем перемещение кнопок
		table.Reposition();

		// Расчитываем габариты панели
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(GUIManager.Instance.transform, table.transform, false);
		
		// А теперь расчитываем смесещение левого угла панели от левого нижнего
		float yOffset = bounds.size.y / UIRoot.list[0].pixelSizeAdjustment;
		
		// И сдвигаем des в левый нижний угол
		anchor.pixelOffset = new Vector2(-(bounds.size.x / UIRoot.list[0].pixelSizeAdjustment) / 2f, -(Screen.height / 2f - yOffset / 2f));
	}
}
