/*
 * A playground point stored as a Vector2, whose direction to another point is judged on the
 * integer grid coordinates that Playground.Instance returns for each.
 */
using UnityEngine;

/// <summary>
/// Playground point.
/// </summary>
public class PlaygroundPoint {

	public Vector2 Point { get; set; }

	public PlaygroundPathDirection DirectionTo(PlaygroundPoint to) {
		int[] xy1 = Playground.Instance.GetPlaygroundPointCoordinates(this);
		int[] xy2 = Playground.Instance.GetPlaygroundPointCoordinates(to);
		
		// Equal coordinates give NonDefine; with equal x a smaller target y gives Down and a
		// larger one Up; with equal y a smaller target x gives Left and a larger one Right.
		if (xy1[0] == xy2[0]) {
			if (xy1[1] == xy2[1]) {
				return PlaygroundPathDirection.NonDefine;
			} else 
				if (xy1[1] > xy2[1]) {
					return PlaygroundPathDirection.Down;
				}
				else {
					return PlaygroundPathDirection.Up;
				}
		} else 
			if (xy1[0] > xy2[0]) {
				if (xy1[1] == xy2[1]) {
					return PlaygroundPathDirection.Left;
				}
				else if (xy1[1] > xy2[1]) {
					return PlaygroundPathDirection.NonDefine;
				}
				else {
					return PlaygroundPathDirection.Left;
				} 
			} else {
				if (xy1[1] == xy2[1]) {
					return PlaygroundPathDirection.Right;
				}
				else if (xy1[1] > xy2[1]) {
					return PlaygroundPathDirection.NonDefine;
				}
				else {
					return PlaygroundPathDirection.Right;
				} 	
		}

	}
}
