/*
 * Plays an Animation component from a start frame to an end frame, then stops or freezes it, runs
 * END_FUCTION and destroys its own GameObject. Each Update calls Processing. On the first pass,
 * Processing starts playback at START_FRAME, either for the ANIMATION_NAME clip or, if that is
 * null, for every state. On later passes it checks whether time has passed END_FRAME or playback
 * has ended. ANIM must be set and ANIMATE turned on before anything plays.
 */
using UnityEngine;
using IXDETO;
using System;

public class FrameAnimator : MonoBehaviour {
	private const string GAME_OBJECT_NAME = "AnimationListener";
	/// <summary>
	/// One frame is 1/30 second, so END_FRAME 45 gives FrameToTime 1.5 s.
	/// </summary>
	public  const float FRAME_TO_TIME = 0.033333335f;
	private Animation anim;
	private string animation_name;
	[SerializeField]private int start_frame;
	[SerializeField]private int end_frame = 1;
	[SerializeField]private bool animate;
	private bool playing = false;
	private bool withPause;

	//FUNÇÂO QUE SERÁ CHAMADA AO FINAL DA ANIMAÇÔ
	public Action END_FUCTION = () => {};

	//ACESSO A ANIMAÇÂO
	public Animation ANIM{
	
		get {
			return anim;	
		}
		set{
			anim = value;
		}		
	}

	//NOME DA ANIMAÇÂO(CASO NECESSÁRIO)
	public string ANIMATION_NAME{
		
		get {
			return animation_name;	
		}
		set{
			animation_name = value;
		}		
	}

	//FRAME INICIAL
	public int START_FRAME{
		
		get {
			return start_frame;	
		}
		set{
			start_frame = value;
		}
	}

	//FRAME FINAL
	public int END_FRAME{
		
		get {
			return end_frame;	
		}
		set{
			end_frame = value;
		}		
	}

	//ANIMATE
	public bool ANIMATE{
		
		get {
			return animate;	
		}
		set{
			animate = value;
		}		
	}

	//WITH_PAUSE
	public bool WITH_PAUSE{
		
		get {
			return withPause;	
		}
		set{
			withPause = value;
		}		
	}

	void Start () {
		// Start renames the GameObject, so it can be found by that name.
		name = GAME_OBJECT_NAME;
	}
	
	// Update is called once per frame
	void Update () {
		Processing();
	}

	int GetFrameNumberByTime(AnimationState state){
		// Example: time 0.5 s divided by 1/30 rounds to frame 15.
		return Mathf.RoundToInt (state.time / FRAME_TO_TIME);
	}

	float FrameToTime(int frame){
		return frame * FRAME_TO_TIME;
	}

	void Processing(){
		if (animate && ANIM != null) {
			if (ANIMATION_NAME != null) {
				if (!playing) {
					anim [ANIMATION_NAME].time = FrameToTime (START_FRAME);
					anim [ANIMATION_NAME].speed = 1;
					anim.Play (ANIMATION_NAME);
					playing = true;
				} else {
					// Ends either when the clip runs past the end frame or when it has stopped by
					// itself, for example a clip shorter than END_FRAME.
					if (anim [ANIMATION_NAME].time > FrameToTime (END_FRAME) || !anim.IsPlaying(ANIMATION_NAME)) {
						AnimationStop(anim, ANIMATION_NAME);
					}
				}
			} else {
				if (!playing) {
					AnimationPlay (anim);
				} else {
					foreach (AnimationState state in anim) {
						// Any one state past the end frame ends the whole run; break follows
						// because ProcessingEnd has already queued this object's destruction.
						if (state.time > FrameToTime (END_FRAME) || !anim.isPlaying) {
							AnimationStop(anim);
							break;
						}					
					}				
				}
			}		
		}
	}

	void ProcessingEnd(){
		// These flags are cleared first so Processing does nothing in the rest of the frame,
		// before Destroy takes effect.
		animate = false;
		playing = false;
		//AÇÂO AO FINAL DA ANIMAÇÂO
		END_FUCTION();
		Destroy (gameObject);
	}

	void AnimationStop(Animation _animation){
		// With pause, speed 0 holds the last shown pose instead of resetting it.
		if (withPause) {			
			foreach (AnimationState state in _animation) {
				state.speed = 0;
			}
		} else {
			_animation.Stop ();
		}
		ProcessingEnd ();
	}

	void AnimationStop(Animation _animation, string animationName){
		if (withPause) {	
			_animation[animationName].speed = 0;
		} else {
			_animation.Stop (animationName);
		}
		ProcessingEnd ();
	}

	void AnimationPlay(Animation _animation){
		// Rewinding an already running animation also sets speed back to 1, which undoes an
		// earlier pause.
		if (_animation.isPlaying) {
			foreach (AnimationState state in _animation) {
				state.time = FrameToTime(START_FRAME);
				state.speed = 1;
			}

		} else {
			foreach (AnimationState state in _animation) {
				state.time = FrameToTime(START_FRAME);
			}
			_animation.Play ();
		}
		playing = true;
	}

	void AnimationPlay(Animation _animation, string animationName){
		if (_animation.IsPlaying (animationName)) {

		}
	}
}
