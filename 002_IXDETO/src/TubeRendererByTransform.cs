/*
 * Each frame, copies the local or world positions of points into the matching TubeRenderer
 * vertices.
 */
using UnityEngine;

public class TubeRendererByTransform : MonoBehaviour
{
	public Transform[] points;

	private TubeRenderer tubeRenderer;

	public bool useLocalPosition = true;

	private void Start()
	{
		this.tubeRenderer = base.GetComponent<TubeRenderer>();
	}

	private void Update()
	{
		// vertices must have at least as many entries as points, or indexing fails.
		for (int i = 0; i < this.points.Length; i++)
		{
			if (this.useLocalPosition)
			{
				this.tubeRenderer.vertices[i].point = this.points[i].localPosition;
			}
			else
			{
				this.tubeRenderer.vertices[i].point = this.points[i].position;
			}
		}
	}
}
