/*
 * Coordinates the progress, button and multiplier presenters around a DLKickItUpModel and answers
 * its events with sounds, a level banner and slide transitions. Go resets the environment
 * controller and the model, then starts the child presenters and sets the active flag.
 * UpdateForTime forwards to the model only while active, which is what lets an open challenge run
 * out. Most handlers stop all coroutines before starting a new one, so a single banner or
 * cool-down runs at a time.
 */
using UnityEngine;
using System.Collections;

public class DLKickItUpPresenter : MBGenericViewComponentPresenter<DLKickItUpModel, DLKickItUpView> {
	public DLProgressPresenter m_progressPresenter = null;
	public DLKickItUpButtonPresenter m_kickItUpButtonPresenter = null;
	public DLScoreMultiplierPresenter m_scoreMultiplierPresenter = null;
	
	public DLParkingLotEnvController m_firstPlayKickup = null;
	public AudioSource m_audioSource = null;
	private bool m_active = false;
	
	/// <summary>
	/// Public and defaulting to true, so failures are ignored unless set to false.
	/// </summary>
	public bool m_failDisabled = true;
	
	
	// Methods ***********************************************
	
	public void InitWith(DLKickItUpModel model) {
		GoWith(model);
	}
	
	public override void Bind() {
		Model.ChallengeIssued += OnChallengeIssued;
		Model.ChallengeDeclined += OnChallengeDeclined;
		Model.WasReset += OnWasReset;
		Model.Failed += OnFailed;
		Model.LevelIncreased += OnLevelIncreased;
		
	}
	
	public override void Reset() {
		base.Reset();
		m_progressPresenter.Reset();
		m_kickItUpButtonPresenter.Reset();
		m_scoreMultiplierPresenter.Reset();
		
		m_view.LevelLabel.Hide(true);
	}
	
	public override void Go() {
		// Reset models:
		m_firstPlayKickup.InitWith(Model.GamePlayModel);
		// Resetting the model raises WasReset, which OnWasReset answers when bound.
		Model.Reset();
		
		// Show components:
		m_progressPresenter.GoWith(Model);
		m_kickItUpButtonPresenter.GoWith(Model);
		// The multiplier presenter gets both models; the other two children take only this one.
		m_scoreMultiplierPresenter.InitWith(Model.GamePlayModel, Model);
		
		m_active = true;
	}
	
	public override void Unbind() {
		StopAllCoroutines();
		Model.ChallengeIssued -= OnChallengeIssued;
		Model.ChallengeDeclined -= OnChallengeDeclined;
		Model.WasReset -= OnWasReset;
		Model.LevelIncreased -= OnLevelIncreased;
		Model.Failed -= OnFailed;
		
		m_progressPresenter.Unbind();
		m_scoreMultiplierPresenter.Unbind();
		m_kickItUpButtonPresenter.Unbind();
		
		m_active = false;
	}
	
	public void ShowGameOver() {
		m_view.LevelLabel.Hide(true);
		m_progressPresenter.Hide(true);
		m_scoreMultiplierPresenter.Hide(true);
	}
	
	// Events ********************************************************************
	private void OnWasReset(object sender, System.EventArgs args) {
		StopAllCoroutines();
		m_firstPlayKickup.Reset();
		
		m_view.LevelLabel.Hide(true);
		StartCoroutine(DisplayLevel(1.0f));
	}
	
	private void OnFailed(object sender, System.EventArgs args) {
		if(!m_failDisabled) {
			StopAllCoroutines();
			StartCoroutine(DoFailed());
		}
	}
	
	private IEnumerator DoFailed() {
		// The model is reset only after the half-second cool-down text has shown; that reset's
		// WasReset then starts the level banner.
		yield return StartCoroutine(DisplayCoolDown(0.5f));
		Model.Reset();
	}
	
	public void UpdateForTime() {
		if(m_active) {
			Model.UpdateForTime();
			
			// K accepts a challenge even if none was issued, and F fills the meter.
			if(Input.GetKeyUp(KeyCode.K)) {
				Debug.Log("["+Time.time+"] "+GetType()+"::UpdateForTime() DEBUG KICK IT UP!");
				Model.AcceptKickItUpChallenge();
			} else if(Input.GetKeyUp(KeyCode.F)) {
				Debug.Log("["+Time.time+"] "+GetType()+"::UpdateForTime() DEBUG KICK IT UP PROGRESS!");
				Model.FillProgess();
			}
		}
	}
	
	private void OnLevelIncreased(object sender, ValueUpdatedEventArgs<int> args) {
		Debug.Log("["+Time.time+"] "+GetType()+"::OnLevelIncreased()");
	
		StopAllCoroutines();
		m_audioSource.PlayOneShot(m_view.AudioKickItUpChallengeAccepted);
		StartCoroutine(DisplayLevel(1.0f));
	}
	
	private void OnChallengeDeclined(object sender, ValueUpdatedEventArgs<int> args) {
		Debug.Log("["+Time.time+"] "+GetType()+"::OnChallengeDeclined()");
		
		StopAllCoroutines();
		SlideOutChallenge();
		m_audioSource.PlayOneShot(m_view.AudioKickItUpChallengeDeclined);
	}
	
	private void OnChallengeIssued(object sender, System.EventArgs args) {
		// The flag is checked again before sliding in the button.
		if(Model.ChallengeActive) {
			SlideInChallenge();
		}
	}
	
	// Animation Methods **********************************************************************
	private IEnumerator DisplayCoolDown(float dur) {
		float endTime = Time.time + dur;
		m_view.CashingOutLabel.Hide(false);
		m_view.CashingOutLabel.Text = "Cool Down";
		m_view.CashingOutLabel.SetColor(DLFeedbackColors.FAIL);
		
		while(Time.time < endTime) {
			yield return new WaitForEndOfFrame();
		}
		
		m_view.CashingOutLabel.Hide(true);
	}
	
	private IEnumerator DisplayLevel(float dur) {
		// Hide the KItUp button & show the Progress Bar:
		m_kickItUpButtonPresenter.Hide();
		m_progressPresenter.Hide(false);
		
		// The label shows one above the model level: level 0 reads "Level 1", and only from level
		// 2 up is the environment told.
		int level = Model.KickItUpLevel + 1;
		if(level > 1) {
			m_firstPlayKickup.Kickup(level);
		}
		
		float endTime = Time.time + dur;
		m_view.LevelLabel.Hide(false);
		m_view.LevelLabel.Text = "Level "+(level).ToString();
		m_view.LevelLabel.transform.localScale = Vector3.one;
		
		
		while(endTime > Time.time) {
			// pct runs 0 to 1 over dur; pctOff rises to 1 at the midpoint and falls back, e.g. 0.5
			// at pct 0.25.
			float pct = 1.0f - Mathf.Clamp((endTime - Time.time) / dur, 0.0f, 1.0f);
			float pctOff = 2f * ((pct < 0.5f) ? pct : 1.0f - pct);
			// The label swells to at most 4/3 of its size at the midpoint while its colour blends
			// from white to PERFECT.
			m_view.LevelLabel.transform.localScale = Vector3.one + Vector3.one * (1.0f/3.0f) * (pctOff);
			
			Color c = Color.white * (1.0f - pctOff) + DLFeedbackColors.PERFECT * (pctOff);
			m_view.LevelLabel.SetColor(c);
			yield return new WaitForEndOfFrame();
		}
		
		// Scale is restored because the loop can end before pctOff returns to 0.
		m_view.LevelLabel.transform.localScale = Vector3.one;
		m_view.LevelLabel.Hide(true);
	}
	
	private void SlideOutChallenge() {
		// The progress bar comes back as the button slides away.
		m_progressPresenter.Hide(false);
		m_kickItUpButtonPresenter.PlayButtonOut();
		
		m_audioSource.PlayOneShot(m_view.AudioKickItUpChallengeDeclined);
	}
	
	private void SlideInChallenge() {
		// The bar is hidden while the challenge button is on screen.
		m_progressPresenter.Hide(true);
		m_kickItUpButtonPresenter.PlayButtonIn();
		m_audioSource.PlayOneShot(m_view.AudioKickItUpChallenge);
	}
}
