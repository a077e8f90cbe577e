/*
 * Holds the score tally screen's placed labels, Continue button, audio sources and listener, and
 * exposes each placement's managed UI object or the raw component to the tally presenter.
 */
using UnityEngine;

public class DLScoreTallyView : MBView
{
	public LLLabelPlacement m_scoreLabel = null;
	public LLLabelPlacement m_scoreVal = null;
	public LLLabelPlacement m_levelVal;
	public LLLabelPlacement m_levelLabel;
	public LLLabelPlacement m_credLabel;
	public LLLabelPlacement m_credVal;
	public LLButtonPlacement m_continueButton = null;
	
	public AudioSource m_crowdAudio;
	public AudioSource m_tallyAudio;
	public AudioSource m_countAudio;
	public AudioListener m_audioListener;
	
	/// <summary>
	/// The presenter copies this position onto each audio source when the screen is shown.
	/// </summary>
	public Transform ListenerTransform
	{
		get {return m_audioListener.transform;}
	}
	
	public AudioSource CrowdAudio
	{
		get {return m_crowdAudio;}
	}
	
	public AudioSource CountAudio
	{
		get {return m_countAudio;}
	}
	
	public AudioSource TallyAudio
	{
		get {return m_tallyAudio;}
	}
	
	/// <summary>
	/// Each SpriteText or UIButton getter returns the object managed by its placement, so the
	/// placement field must be assigned before the getter is used.
	/// </summary>
	public SpriteText ScoreLabel
	{
		get {return m_scoreLabel.ManagedObject;}
	}
	
	public SpriteText ScoreVal
	{
		get {return m_scoreVal.ManagedObject;}
	}
	
	public SpriteText LevelLabel
	{
		get {return m_levelLabel.ManagedObject;}
	}
	public SpriteText LevelVal
	{
		get {return m_levelVal.ManagedObject;}
	}
	
	public SpriteText CredLabel
	{
		get {return m_credLabel.ManagedObject;}
	}
	public SpriteText CredVal
	{
		get {return m_credVal.ManagedObject;}
	}
	
	public UIButton ContinueButton
	{
		get {return m_continueButton.ManagedObject;}
	}
}
