/*
 * Drives the slide-in and slide-out of the Kick It Up button and routes a press on it to the
 * model's challenge acceptance. Every public entry point first calls StopAndReset, which stops
 * running coroutines, detaches input and hides both the button and the transition sprite, so only
 * one transition plays at a time. The in-transition plays clip 0 and only then enables the button;
 * the out-transition plays clip 1 and leaves everything hidden.
 */
using UnityEngine;
using System.Collections;

public class DLKickItUpButtonPresenter : MBGenericViewComponentPresenter<DLKickItUpModel, DLKickItUpButtonView> {
	// Methods ***********************************************
	
	public override void Bind() {
	}
	
	public override void Go() {
		StopAndReset();
	}
	
	public override void Unbind() {
		StopAndReset();
		m_view.Release();
	}
	
	public void PlayButtonIn() {
		
		StopAndReset();
		StartCoroutine(DoPlayButtonIn());
	}
	
	public void PlayButtonOut() {
		StopAndReset();
		StartCoroutine(DoPlayButtonOut());
	}
	
	private IEnumerator DoPlayButtonOut() {
		m_view.TransitionAnim.Hide(false);
		m_view.TransitionAnim.PlayAnim(1);
		while(m_view.TransitionAnim.IsAnimating()) yield return new WaitForEndOfFrame();
		m_view.TransitionAnim.Hide(true);
	}
	
	public void Hide() {
		StopAndReset();
	}
	
	private IEnumerator DoPlayButtonIn() {
		m_view.TransitionAnim.Hide(false);
		m_view.TransitionAnim.PlayAnim(0);
		while(m_view.TransitionAnim.IsAnimating()) yield return new WaitForEndOfFrame();
		m_view.TransitionAnim.Hide(true);
		
		// Input is attached only after the slide-in finishes, so presses during the animation are
		// not seen.
		m_view.Button.SetInputDelegate(OnButtonClicked);
		
		m_view.Button.Hide(false);
	}
	
	private void StopAndReset() {
		Reset();
		StopAllCoroutines();
		
		// Input is detached before hiding, so a hidden button cannot accept the challenge.
		m_view.Button.SetInputDelegate(null);
		m_view.Button.Hide(true);
		m_view.TransitionAnim.Hide(true);
	}
	
	// Events:
	private void OnButtonClicked(ref POINTER_INFO ptr) {
		// A drag onto the button counts as well as a press.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS
		|| ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG) {
			Model.AcceptKickItUpChallenge();
		}
	}
}
