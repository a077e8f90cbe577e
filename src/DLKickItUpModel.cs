/*
 * Tracks a progress meter fed by move results and turns a full meter into a timed challenge. A
 * PERFECT move adds 2 and a GOOD move adds 1; progress is clamped to 0..m_kickItUpAt (25), and
 * each reset starts it at a quarter of that. While the challenge is open, accepting raises the
 * level and the score multiplier; letting it run out cashes out points instead. UpdateForTime has
 * to be called repeatedly for the run-out to be detected, and a progress of zero triggers
 * HandleFailed.
 */
using System;
using UnityEngine;

public class DLKickItUpModel : Model, DLProgressModel, DLScoreMultiplierModel {
	
	// Vars ***************************************************
	private static readonly int CASH_OUT_POINTS = 1000;
	
	private bool m_challengeActive = false;
	private int m_challengeEndsOnBeat = -1;
	private int m_kickItUpLevel = 0;
	private int m_kickItUpAt = 25;
	private int m_progress = 0;
	
	private DLGamePlayModel m_gamePlayModel = null;
	
	
	// Events *************************************************
	public event ValueUpdatedEventHandler<float> ProgressUpdated = null;
	public event ValueUpdatedEventHandler<int> ScoreMultiplierUpdated = null;
	public event EventHandler ChallengeIssued = null;
	public event ValueUpdatedEventHandler<int> ChallengeDeclined = null;
	public event ValueUpdatedEventHandler<int> LevelIncreased = null;
	public event EventHandler WasReset = null;
	public event EventHandler Failed = null;
	
	
	// Constructor ********************************************
	public DLKickItUpModel(DLGamePlayModel gpModel) {
		m_gamePlayModel = gpModel;
		// Move results from the game play model feed the meter through OnMoveScoreAdded.
		m_gamePlayModel.MoveScoreAdded += OnMoveScoreAdded;
	}
	
	
	// Properties *********************************************
	public float Progress {
		// A fraction of the threshold: progress 6 of 25 gives 0.24.
		get { return (float)m_progress / (float)m_kickItUpAt; }
	}

	public float BeatPctOff {
		get { return m_gamePlayModel.BeatPctOff; }
	}
	
	// Methods ************************************************
	public void AcceptKickItUpChallenge() {
		int newLevel = m_kickItUpLevel + 1;
		m_gamePlayModel.KickItUpTo(newLevel);
		// The level is set after the game play model is told, and before its refresh, so the
		// refresh sees the new multiplier.
		UpdateKickItUpLevel(newLevel);
		m_gamePlayModel.UpdateForTime();
		
		ResetProgress();
		m_gamePlayModel.ScoreModel.HighestLevel = newLevel;
		
		m_challengeActive = false;
		m_challengeEndsOnBeat = -1;
		
		// Dispatch ****************************
		if(LevelIncreased != null) LevelIncreased(this, new ValueUpdatedEventArgs<int>(1, newLevel - 1));
	}

	public DLGamePlayModel GamePlayModel {
		get { return m_gamePlayModel; }
	}
	
	public int ScoreMultiplier {
		// Level 0 gives 1, level 1 gives 2, level 3 gives 6.
		get { return  (m_kickItUpLevel >= 1) ? m_kickItUpLevel * 2 : 1; }
	}
	
	public int KickItUpLevel {
		get { return m_kickItUpLevel; }
	}
	
	public void Reset() {
		m_kickItUpLevel = 0;
		m_challengeActive = false;
		m_challengeEndsOnBeat = -1;
		ResetProgress();
		
		if(WasReset != null) WasReset(this, EventArgs.Empty);
	}
	
	private void ResetProgress() {
		// 25 / 4 is integer division, so progress restarts at 6, shown as 0.24.
		UpdateProgress(Mathf.FloorToInt(m_kickItUpAt / 4));
	}
	
	public void UpdateForTime() {
		// if challenge is active and we've run past the challenge turn off:
		if(m_challengeActive && m_challengeEndsOnBeat < m_gamePlayModel.CurBeat) {
			DeclineKickItUpChallenge();
		}
	}
	
	public void DeclineKickItUpChallenge() {
		m_challengeActive = false;
		m_challengeEndsOnBeat = -1;
		ResetProgress();
		
		// Update the model's score:
		DLScoreModel scoreModel = m_gamePlayModel.ScoreModel;
		int oldScore = scoreModel.Points;
		// The cash-out scales with the multiplier, e.g. level 2 adds 4000, while the event reports
		// the base 1000 and the old score.
		scoreModel.Points += CASH_OUT_POINTS * ScoreMultiplier;
		
		if(ChallengeDeclined != null) ChallengeDeclined(this, new ValueUpdatedEventArgs<int>(CASH_OUT_POINTS, oldScore));
	}
	
	
	private void OnMoveScoreAdded(object sender, DLMoveScoreEventArgs args) {
		int scoreDiff = 0;
		switch(args.Result.ResultType) {
			case DLResultType.PERFECT: scoreDiff = 2; break;
			case DLResultType.GOOD:    scoreDiff = 1; break;
			case DLResultType.FAIL:    scoreDiff = 0; break;
			default:                   scoreDiff = 0; break;
		}
		
		// FAIL and unknown results leave progress untouched.
		if(scoreDiff != 0) UpdateProgress(m_progress + scoreDiff);
	}
	
	public bool ChallengeActive {
		get { return m_challengeActive; }
	}
	
	private void EnterKickItUp() {
		if(!m_challengeActive) {
			m_challengeActive = true;
			// The challenge window is 16 beats from the beat it was issued on.
			m_challengeEndsOnBeat = m_gamePlayModel.CurBeat + 16;
			
			if(ChallengeIssued != null) ChallengeIssued(this, EventArgs.Empty);
		}
	}
	
	public void FillProgess() {
		// Filling to the threshold issues a challenge if none is active.
		UpdateProgress(m_kickItUpAt);
	}
	
	
	private void UpdateProgress(int newProg) {
		float oldPct = Progress;
		m_progress = Mathf.Clamp(newProg, 0, m_kickItUpAt);
		// The change is measured after clamping: from 24, a PERFECT clamps to 25 and reports 0.04,
		// not 0.08.
		float diffPct = Progress - oldPct;
		
		// The challenge is entered before ProgressUpdated fires, so its listeners already see
		// ChallengeActive set.
		if(m_progress == m_kickItUpAt && !m_challengeActive) {
			EnterKickItUp();
		}
		
		if(ProgressUpdated != null) ProgressUpdated(this, new ValueUpdatedEventArgs<float>(diffPct, oldPct));
		
		if(m_progress == 0) HandleFailed();
	}
	
	
	
	private void HandleFailed() {
		int pointDiff = 0;
		// Every level reached is taken back: at level 3 the loss is 1000 × (3 + 2 + 1) = 6000.
		for(int i = m_kickItUpLevel; i > 0; i--) {
			pointDiff += CASH_OUT_POINTS * i;
		}
		m_gamePlayModel.ScoreModel.Points -= pointDiff;
		
		UpdateKickItUpLevel(0);
		
		if(Failed != null) Failed(this, EventArgs.Empty);
		
		// Update our display:
		m_gamePlayModel.UpdateForTime();
	}
	
	private void UpdateKickItUpLevel(int newLevel) {
		int oldLevel = KickItUpLevel;
		m_kickItUpLevel = Mathf.Clamp(newLevel, 0, 99);
		
		// Dispatch Event:
		int diff = m_kickItUpLevel - oldLevel;
		
		// The event carries the level change and the old level, not multiplier values.
		if(ScoreMultiplierUpdated != null) ScoreMultiplierUpdated(this, new ValueUpdatedEventArgs<int>(diff, oldLevel));
	}
}
