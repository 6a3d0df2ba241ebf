/*
 * Swaps the mouse cursor for a texture while the pointer is over this UI element, and restores the
 * system cursor with a zero hotspot when it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IXDETO.ThreeGenUI
{
    public class CursorChanger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Texture2D CursorTexture;

        public CursorMode CursorMode = CursorMode.Auto;

        public Vector2 HotSpot = Vector2.zero;

        public void OnPointerEnter(PointerEventData eventData)
        {
            Cursor.SetCursor(CursorTexture, HotSpot, CursorMode);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode);
        }

        private void Start()
        {
            // Falls back to the link cursor from Resources only when none was assigned in the
            // editor.
            if (!CursorTexture)
            {
                CursorTexture = Resources.Load<Texture2D>("Cursor/link_cursor");
            }
        }
    }
}
