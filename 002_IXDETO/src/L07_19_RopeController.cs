/*
 * Keeps a TubeRenderer following four transforms by copying their world positions into its first
 * four vertices every frame.
 */
using UnityEngine;

public class L07_19_RopeController : MonoBehaviour
{
	public Transform start;

	public Transform center1;

	public Transform center2;

	public Transform end;

	public TubeRenderer tubeRenderer;

	private int lastUpdateCount;

	private void Start()
	{
	}

	private void Update()
	{
		this.tubeRenderer.vertices[0].point = this.start.position;
		this.tubeRenderer.vertices[1].point = this.center1.position;
		this.tubeRenderer.vertices[2].point = this.center2.position;
		this.tubeRenderer.vertices[3].point = this.end.position;
	}

	private void LateUpdate()
	{
		// Counts the first three LateUpdate calls and raises crossSegments by one on the third
		// call, only once in the component's lifetime.
		if (this.lastUpdateCount < 3)
		{
			this.lastUpdateCount++;
			if (this.lastUpdateCount == 3)
			{
				this.tubeRenderer.crossSegments++;
			}
		}
	}
}
