/*
 * A path segment from point A to point B whose direction comes from A.DirectionTo(B), so both
 * points must be set.
 */
using UnityEngine;

/// <summary>
/// Playground path segment.
/// </summary>
public class PlaygroundPathSegment  {
	public PlaygroundPoint A { get; set; }

	public PlaygroundPoint B { get; set; }

	public PlaygroundPathDirection SegmentDirection {
		get {
			return A.DirectionTo(B);
		}
	}
}
