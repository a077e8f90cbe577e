/// <summary>
/// The top bar: the screen's title and the player's gold notes and silver stars.
/// </summary>
public class PlayerInfoView : MBView
{
	public SpriteText m_titleLabel = null;
	public SpriteText m_goldNotesLabel = null;
	public SpriteText m_silverStarsLabel = null;

	public SpriteText TitleLabel { get { return m_titleLabel; } }

	public void ShowBalances(MyGoldNotesModel goldNotes, MySilverStarsModel silverStars)
	{
		m_goldNotesLabel.Text = goldNotes.Qty.ToString();
		m_silverStarsLabel.Text = silverStars.Qty.ToString();
	}
}
