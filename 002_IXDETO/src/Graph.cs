/*
 * Draws a list of coloured line segments with immediate-mode GL after the camera renders,
 * positioned by a helper GameObject's transform, and shows on-screen labels plus a button that
 * opens a web page. Start sets up the styles, creates the helper object and seeds one line. Clear
 * resets the helper's rotation and removes all lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class Graph : MonoBehaviour
{
    private struct Line
    {
        public Color color;
        public Vector3 startPoint;
        public Vector3 endPoint;
    }

    public Material material;
    private GameObject g;
    private List<Line> lines = new List<Line>();
    private Vector3 s;
    private GUIStyle labelStyle;
    private GUIStyle linkStyle;

    void Start()
    {
        labelStyle = new GUIStyle();
        labelStyle.normal.textColor = Color.black;

        linkStyle = new GUIStyle();
        linkStyle.normal.textColor = Color.blue;

        // OnPostRender multiplies this object's localToWorldMatrix onto the GL matrix, so rotating
        // g rotates every line.
        g = new GameObject("graphicPosGO");

        // Seeds a single red segment from the origin to (1, 1, 1).
        AddLine(lines, new Vector3(0, 0, 0), new Vector3(1, 1, 1), new Color(1, 0, 0, 1));
    }

    public void Clear()
    {
        g.transform.rotation = Quaternion.identity;
        lines.Clear();
    }

    void Update()
    {
    }

    void AddLine(List<Line> linesList, Vector3 s, Vector3 e, Color color)
    {
        Line line;
        line.color = color;
        line.startPoint = s;
        line.endPoint = e;
        linesList.Add(line);
    }

    /// <summary>
    /// Unity calls OnPostRender only on scripts attached to a camera. SetPass must come before
    /// GL.Begin so the material's first pass shades the lines. PushMatrix and PopMatrix keep the
    /// helper transform from affecting later drawing.
    /// </summary>
    void OnPostRender()
    {
        material.SetPass(0);
        GL.PushMatrix();
        GL.MultMatrix(g.transform.transform.localToWorldMatrix);
        GL.Begin(GL.LINES);
        for (int i = 0; i < lines.Count; i++)
        {
            GL.Color(lines[i].color);
            GL.Vertex3(lines[i].startPoint.x, lines[i].startPoint.y, lines[i].startPoint.z);
            GL.Vertex3(lines[i].endPoint.x, lines[i].endPoint.y, lines[i].endPoint.z);
        }
        GL.End();
        GL.PopMatrix();
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 300, 24), "GL. Cursor keys to rotate (with Shift for slow)", labelStyle);
        GUI.Label(new Rect(10, Screen.height - 20, 250, 24), ".Inspired by a demo from ", labelStyle);
        if (GUI.Button(new Rect(150, Screen.height - 20, 300, 24), "demo_author", linkStyle))
        {
            Application.OpenURL("http://demo-author.example/lab/javascript/harmony/");
        }
    }
}
