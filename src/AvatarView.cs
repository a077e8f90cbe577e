/*
 * Wraps one avatar body instance and turns its clip-finished callbacks into avatar animation
 * steps. Setting Body subscribes to the body's AnimationController and starts Idle. Each finished
 * clip is matched against the mappings to move intro to main, repeat main, play the outro, or
 * raise AvatarAnimationFinished.
 */
using UnityEngine;

public class AvatarView : MonoBehaviour, IView {
	public delegate void AvatarAnimationFinishedDelegate(AvatarView avatar);
	public event AvatarAnimationFinishedDelegate AvatarAnimationFinished;
	
	public AvatarModel avatarModel;

	private AvatarAnimation _avatarAnimation;
	private bool _mouthOpen;

	private AvatarBody _body;
	private int loopCount;

	public AvatarAnimation AvatarAnimation {
		get {
			return _avatarAnimation;
		}
		set {
			_avatarAnimation = value;
			Body.PlayAnimation(AvatarAnimation);
		}
	}
	
	public float AnimationSpeed {
		get {
			return animationController.speed;
		}
		set {
			// A speed of 0 is stored as 1.
			animationController.speed = value == 0f ? 1f : value;
		}
	}
	
	public bool MouthOpen {
		get {
			return Body != null ? Body.MouthOpen : false;
		}
		set {
			if( Body != null ) {
				Body.MouthOpen = value;
			}
		}
	}

	public AvatarBody Body {
		get {
			return _body;
		}
		set {
			// The old body is unsubscribed before it is destroyed. The new copy is then parented
			// at the local origin and subscribed.
			if (_body != null) {
				_body.GetComponent<AnimationController>().AnimationFinishedEvent -= OnAnimationFinished;
				DestroyImmediate (_body.gameObject);
			}
			
			_body = (AvatarBody)Instantiate(value);
			_body.transform.parent = transform;
			_body.transform.localPosition = Vector3.zero;
			_body.transform.localScale = Vector3.one;
			_body.GetComponent<AnimationController>().AnimationFinishedEvent += OnAnimationFinished;

			AvatarAnimation = AvatarAnimation.Idle;
		}
	}

	public AnimationController animationController {
		get {
			return Body != null ? Body.GetComponent<AnimationController>() : null;
		}
	}

	public void EnsureAnimationLooping() {
	}

	public void OnAnimationFinished(AnimationController controller, string clipName) {
		// The chaining below runs only while at least one handler is subscribed.
		if( AvatarAnimationFinished != null ) {
			foreach( AvatarAnimationMapping mapping in Body.AvatarAnimationMappings ) {
				// A one-shot match raises the event without breaking, so later mappings are still
				// checked.
				if( mapping.OneShot ) {
					if( mapping.mainClip != null && mapping.mainClip.name == clipName ) {
						AvatarAnimationFinished(this);
					}
				}
				else {
					if( mapping.outClip != null && mapping.outClip.name == clipName ) {
						AvatarAnimationFinished(this);
						break;
					}
					else if( mapping.mainClip != null && mapping.mainClip.name == clipName ) {
						if( mapping.loop ) {
							// A loopCount of 0 repeats the main clip forever. Otherwise, if the
							// intro set the counter to 3, the main clip plays 3 times before the
							// outro.
							if( mapping.loopCount == 0 || --loopCount > 0 ) {
								animationController.Play(mapping.mainClip.name);
								break;
							}
						}
						animationController.Play(mapping.outClip.name);
						break;
					}
					else if( mapping.inClip != null && mapping.inClip.name == clipName ) {
						// The counter resets each time the intro finishes.
						loopCount = mapping.loopCount;
						animationController.Play(mapping.mainClip.name);
						break;
					}
				}
			}
		}
	}
}
