/* ************
 * AnimationPlay
 * 2016.8.8
 * 用于播放动画
 * 
 * *************/
using UnityEngine;

public class AnimationPlayback : MonoBehaviour
{
   //播放Animation组件下的动画，通过Playlist播放
   //此脚本附着在要播放动画物体的父物体上
	public void Play(string animationName)
	{
		// Fetches the Animation component on this same object on every call and plays the clip
		// with the given name.
		GetComponent<Animation>().Play(animationName); 
	}  
  
	void Update()
	{ 
	} 
}
