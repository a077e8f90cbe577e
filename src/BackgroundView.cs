/*
 * Holds the scene references that the background presenter animates and exposes them as
 * properties. Most properties unwrap a placement's ManagedObject, while the rails, stars,
 * speakers, background transform and black overlay are returned as assigned.
 */
using UnityEngine;

public class BackgroundView : MBView
{
	public PackedSprite m_blackOverlay = null;
	public Stars m_stars = null;
	public LLSpritePlacement m_glow = null;

	public Transform m_backgroundTransform = null;
	public SpeakerAnimation m_speakerAnimation = null;

	public LLSpritePlacement m_whiteFlash = null;

	public LLSpritePlacement m_logo = null;
	public LLSpritePlacement m_logoLyric = null;
	public LLSpritePlacement m_logoLegend = null;
	public LLSpritePlacement m_logoCombined = null;
	public Transform m_logoLyricRail = null;
	public Transform m_logoLegendRail = null;

	public LLButtonPlacement m_startButton = null;

	public UIButton StartButton{ get{ return m_startButton.ManagedObject; } }

	public PackedSprite Logo{ get{ return m_logo.ManagedObject; } }
	public PackedSprite LogoLyric{ get{ return m_logoLyric.ManagedObject; } }
	public PackedSprite LogoCombined{ get{ return m_logoCombined.ManagedObject; } }
	public Transform LogoLyricRail{ get{ return m_logoLyricRail; } }
	public Transform LogoLegendRail{ get{ return m_logoLegendRail; } }
	public PackedSprite LogoLegend{ get{ return m_logoLegend.ManagedObject; } }
	public PackedSprite WhiteFlash{ get{ return m_whiteFlash.ManagedObject; } }
	public SpeakerAnimation SpeakerAnimation{ get{ return m_speakerAnimation; } }
	public Stars Stars{ get{ return m_stars; } }
	public Transform BackgroundTransform{ get{ return m_backgroundTransform; } }
	public PackedSprite Glow{ get{ return m_glow.ManagedObject; } }
	/// <summary>
	/// Returns the PackedSprite field through its SpriteRoot base, which is enough for the
	/// presenter's color and activation calls.
	/// </summary>
	public SpriteRoot BlackOverlay{ get{ return m_blackOverlay; } }

	/// <summary>
	/// BackgroundPresenter.Unbind calls this; the view keeps nothing of its own to restore.
	/// </summary>
	public override void Reset()
	{

	}
}
