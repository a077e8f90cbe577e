/*
 * Holds the download widgets for one song and the two tints the presenter chooses between
 * according to server reachability.
 */
using UnityEngine;

public class DownloadControlsView : MBView
{
	public UIButton m_downloadButton = null;
	public UIButton m_deleteButton = null;
	public SpriteText m_verifyingLabel = null;
	public SpriteText m_queuedLabel = null;
	public SpriteText m_downloadingLabel = null;
	public PackedSprite m_verifyingAnim = null;
	public UIProgressBar m_downloadingProgressBar = null;

	/// <summary>
	/// Defaults: reachable is white at 60% alpha and unreachable is opaque black; both are public
	/// and can be set in the inspector.
	/// </summary>
	public Color m_reachableButtonColor = new Color( 1, 1, 1, 0.6f );
	public Color m_unreachableButtonColor = Color.black;

	public Color ReachableButtonColor{ get { return m_reachableButtonColor; } }
	public Color UnreachableButtonColor { get { return m_unreachableButtonColor; } }

	public UIProgressBar DownloadingProgressBar{ get{ return m_downloadingProgressBar; } }
	public PackedSprite VerifyingAnim{ get{ return m_verifyingAnim; } }
	public SpriteText VerifyingLabel{ get{ return m_verifyingLabel; } }
	public SpriteText QueuedLabel{ get{ return m_queuedLabel; } }
	public SpriteText DownloadingLabel{ get{ return m_downloadingLabel; } }
	public UIButton DownloadButton{ get{ return m_downloadButton; } }
	public UIButton DeleteButton{ get{ return m_deleteButton; } }

	/// <summary>
	/// Reset only runs the progress bar's Start again and leaves the other widgets as they are.
	/// </summary>
	public override void Reset()
	{
		m_downloadingProgressBar.Start();
	}
}
