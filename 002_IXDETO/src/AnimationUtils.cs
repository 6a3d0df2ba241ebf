/*
 * Pauses an Animation by zeroing each state's speed, and resumes it by restoring speed 1, or plays
 * it if it is stopped.
 */
using UnityEngine;

public class AnimationUtils {

	public static void AnimationPause (Animation animation) {
		foreach (AnimationState state in animation) {
			state.speed = 0.0f;
			}
	}

	public static void AnimationResume (Animation animation) {
		if (animation.isPlaying == true) {
			foreach (AnimationState state in animation) {
				state.speed = 1.0f;
			}
		} else {
			animation.Play();
		}
	}
}
