/*
 * On mobile platforms only, hides the system cursor in Awake and sets a one-pixel transparent
 * cursor texture; other platforms are left untouched.
 */
using UnityEngine;

namespace IXDETO
{
    public class MobileCursorHider : MonoBehaviour
    {
        void Start()
        {

        }


        void Update()
        {

        }

        void Awake()
        {
            if (Application.isMobilePlatform)
            {
                Cursor.visible = false;
                Texture2D tex = new Texture2D(1, 1);
                tex.SetPixel(0, 0, Color.clear);
                Cursor.SetCursor(tex, Vector2.zero, CursorMode.Auto);
            }
        }
    }
}
