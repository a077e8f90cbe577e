/*
 * Holds the inspector-assigned placements and audio clips for the Kick It Up display. The labels
 * and button are reached through their placements' ManagedObject, while the clips are returned as
 * assigned.
 */
using UnityEngine;


public class DLKickItUpView : MBView {
	/// <summary>
	/// No getter here exposes these meshes.
	/// </summary>
	public DLTintableMesh[] m_level1 = null;
	
	// Kick It Up Button & Label **************************
	public LLButtonPlacement m_kickItUpButton = null;
	public LLLabelPlacement m_kickItUpLabel = null;

	public AudioClip m_audioKickItUpChallenge = null;
	public AudioClip m_audioKickItUpChallengeAccepted = null;
	public AudioClip m_audioKickItUpChallengeDeclined = null;
	public AudioClip m_audioFail = null;
	
	/// <summary>
	/// DLKickItUpPresenter writes its "Cool Down" text into this label.
	/// </summary>
	public LLLabelPlacement m_cashingOutLabel;
	/// <summary>
	/// DLKickItUpPresenter shows the "Level N" banner in this label.
	/// </summary>
	public LLLabelPlacement m_levelLabel ;

	public SpriteText CashingOutLabel {
		get { return m_cashingOutLabel.ManagedObject; }
	}

	public SpriteText LevelLabel {
		get { return m_levelLabel.ManagedObject; }
	}

	public SpriteText KickItUpLabel {
		get { return m_kickItUpLabel.ManagedObject; }
	}

	public AudioClip AudioKickItUpChallenge {
		get { return m_audioKickItUpChallenge; }
	}

	public AudioClip AudioKickItUpChallengeAccepted {
		get { return m_audioKickItUpChallengeAccepted; }
	}

	public AudioClip AudioKickItUpChallengeDeclined {
		get { return m_audioKickItUpChallengeDeclined; }
	}

	public AudioClip AudioFail {
		get { return m_audioFail; }
	}

	public UIButton KickItUpButton {
		get { return m_kickItUpButton.ManagedObject; }
	}
}
