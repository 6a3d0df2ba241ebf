/*
 * Before each render of its camera, and only while the plot is visible, draws the shared Plot
 * singleton with immediate-mode GL. It draws a textured background quad, the axis labels, the
 * cached axis quads and then each line's quads, all transformed by graphicPosGO's
 * localToWorldMatrix.
 */
using UnityEngine;

/// <summary>
/// The Plot renderer component. 
/// </summary>
[RequireComponent(typeof (Camera))]
public class PlotRenderer : MonoBehaviour {

	/// <summary>
	/// Renders subscribed 2D plots
	/// </summary>
	void OnPreRender()
	{
		if(!Plot.Instance.ShowGraphic) return;

		// Rebuilds the axis geometry and labels only when a min or max value changed since the
		// last rebuild.
		Plot.Instance.RecalcAxis ();
		GL.PushMatrix ();
		GL.MultMatrix (Plot.Instance.graphicPosGO.transform.localToWorldMatrix);
	
		// for background color
		Plot.Instance.Background.SetPass(0);
		GL.Begin(GL.QUADS);
		GL.TexCoord2(0.0f, 0.0f);  GL.Vertex3(-0.17368421f*Plot.ScaleOx, -0.12631579f, 0);
		GL.TexCoord2(0.0f, 1.0f);  GL.Vertex3(-0.17368421f*Plot.ScaleOx, 0.868421f, 0);
		GL.TexCoord2(1.0f, 1.0f);  GL.Vertex3(1.1578947f*Plot.ScaleOx, 0.868421f, 0);
		GL.TexCoord2(1.0f, 0.0f);  GL.Vertex3(1.1578947f*Plot.ScaleOx, -0.12631579f, 0);
		GL.End();

		
		// for labels of axis
		TextToOut.Output();

		// for axises
		Plot.Instance.M.SetPass(0);
		GL.Begin(GL.QUADS);
		
		GL.Color(new Color(1, 1 , 1, 1));
		// axises
		for (int i=0;i<Plot.Instance.axisPoints.Count;i++) {
			// axisPoints holds four vertices per segment, as added by Plot.AddLine, so GL.QUADS
			// consumes them in groups of four.
			GL.Vertex3(Plot.Instance.axisPoints[i].x, Plot.Instance.axisPoints[i].y, Plot.Instance.axisPoints[i].z);
		}
		GL.End();

		// Lines should be separate
		foreach (var line in Plot.Instance.Lines)
		{
			// Each line gets its own Begin and End, so its CurrentColor applies only to its own
			// vertices.
			GL.Begin(GL.QUADS);
			GL.Color(line.CurrentColor);
			foreach (var point in line)
    		{
				GL.Vertex3(point.x, point.y, point.z);
    		}
			GL.End();
		}

		// Restores the matrix pushed before drawing, so the camera's later rendering is
		// unaffected.
		GL.PopMatrix ();
	}
}
