/*
 * Challenge cell content that exposes its labels, thumbnail and stars view, and hands some of them
 * to the background button for clipping.
 */
using UnityEngine;

public class MultiplayerChallengeCellView :
    AbstractCellViewContent
{
	//View Members
	public SpriteText m_challengerNameLabel;
	public SpriteText m_songAndArtistLabel;
	public ClippableMeshView m_challengerThumbnail;
	public SpriteText m_challengerScoreLabel;
    public SpriteFrameSongStarsView m_songStarsView;
	//View Properties
    public SongStarsView SongStarsView { get { return m_songStarsView; } }
    public SpriteText ChallengerNameLabel { get { return m_challengerNameLabel; } }
	public SpriteText ChallengerScoreLabel { get { return m_challengerScoreLabel; } }
	public SpriteText SongAndArtistLabel { get { return m_songAndArtistLabel; } }
	public ClippableMeshView ChallengerThumbnail { get { return m_challengerThumbnail; } }

    /// <summary>
    /// Only the name label, the song label and the thumbnail are registered; the score label and
    /// stars view are left out of both arrays.
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
	{
		ContainerClippingUIListButton button = CellViewBkg.Button;
		button.ChildLabels = new SpriteText[] {
			m_challengerNameLabel, m_songAndArtistLabel
		};
		button.ChildClippables = new Clippable[] {
			m_challengerThumbnail
		};
	}
}
