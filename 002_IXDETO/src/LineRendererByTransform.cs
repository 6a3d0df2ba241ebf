/*
 * Rebuilds a LineRenderer's vertices every frame from the points array, using local or world
 * positions depending on useLocalPosition.
 */
using UnityEngine;

public class LineRendererByTransform : MonoBehaviour
{
	public Transform[] points;

	private LineRenderer lineRenderer;

	public bool useLocalPosition = true;

	private void Start()
	{
		this.lineRenderer = base.GetComponent<LineRenderer>();
	}

	private void Update()
	{
		// The vertex count is reset every frame, so resizing points resizes the line on the next
		// frame.
		this.lineRenderer.SetVertexCount(this.points.Length);
		for (int i = 0; i < this.points.Length; i++)
		{
			if (this.useLocalPosition)
			{
				this.lineRenderer.SetPosition(i, this.points[i].localPosition);
			}
			else
			{
				this.lineRenderer.SetPosition(i, this.points[i].position);
			}
		}
	}
}
