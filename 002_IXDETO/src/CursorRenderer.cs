/*
 * When the system cursor is hidden, each rendered frame gets a textured quad drawn at the mouse
 * position. The quad's material and size come from the static values in CursorSettings.
 * OnPostRender switches GL to an orthographic 0..1 space, so the pixel position is divided by the
 * screen size. The quad's top-left corner sits at the pointer.
 */
using UnityEngine;

public class CursorRenderer : MonoBehaviour {
    void OnPostRender() {
        if(Cursor.visible)
            return;

        // The push and pop around the drawing keep the orthographic load from changing later
        // rendering.
        GL.PushMatrix();
        CursorSettings.CursorM.SetPass(0);
        GL.LoadOrtho();

        Vector3 mousePosOriginInPixels = Input.mousePosition;
        // For example, with the pointer at (960, 540) on a 1920x1080 screen, this gives (0.5,
        // 0.5). With 0.05 sizes, the quad then spans x 0.5 to 0.55 and y 0.45 to 0.5.
        Vector2 mousePosInPolling = new Vector2((mousePosOriginInPixels.x / Screen.width),
                                                (mousePosOriginInPixels.y / Screen.height));

        //draw
        GL.Begin(GL.QUADS);

        GL.TexCoord2(0, 0);
        GL.Vertex3(
            mousePosInPolling.x,
            mousePosInPolling.y - CursorSettings.CursorH,
            0);

        GL.TexCoord2(0, 1);
        GL.Vertex3(
            mousePosInPolling.x,
            mousePosInPolling.y,
            0);

        GL.TexCoord2(1, 1);
        GL.Vertex3(
            mousePosInPolling.x + CursorSettings.CursorW,
            mousePosInPolling.y,
            0);

        GL.TexCoord2(1, 0);
        GL.Vertex3(
            mousePosInPolling.x + CursorSettings.CursorW,
            mousePosInPolling.y - CursorSettings.CursorH,
            0);
        GL.End();

        GL.PopMatrix();
    }
}
