/*
 * Holds the clips for one avatar animation. A mapping without both an intro and an outro clip
 * plays as a single main clip.
 */
using UnityEngine;

public class AvatarAnimationMapping : MonoBehaviour {
	public AvatarAnimation AvatarAnimation;
	public AnimationClip inClip;
	public AnimationClip mainClip;
	public AnimationClip outClip;
	public bool canCrossFade;
	public bool loop;
	public int loopCount;

	public bool OneShot {
		get {
			return inClip == null || outClip == null;
		}
	}
	
}
