/// <summary>
/// Shows a star count as a frame of one sprite: frame n shows n stars.
/// </summary>
public class SpriteFrameSongStarsView : MBView, SongStarsView
{
	public PackedSprite m_starsSprite;

	public void ShowStars(int nStars)
	{
		m_starsSprite.SetCurFrame(nStars);
	}
}
