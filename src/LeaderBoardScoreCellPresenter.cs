/*
 * Fills one score cell with a score's rank, points and player name. The name gets the player
 * colour when the score's UUID matches the account's UUID, and the other colour otherwise. The
 * cell button is disabled and its click handler does nothing. Unbind also deletes the view.
 */
using UnityEngine;
using MiscUI;

public class LeaderBoardScoreCellPresenter : MBGenericViewComponentPresenter<LeaderBoardScore, LeaderBoardScoreCellView>
{
	public LeaderBoardScoreCellPresenter()
	{
	}
	
	public override void Bind()
	{
		m_view.Button.controlIsEnabled = false;
		m_view.Button.SetValueChangedDelegate(OnClick);
	}
	
	public override void Unbind()
	{
		m_view.Button.SetValueChangedDelegate(null);
		m_view.Delete();		
	}
	
	public override void Go()
	{	
		LeaderBoardScore lbScore = Model;
		m_view.RankLabel.Text = lbScore.Rank.ToString();
		m_view.ScoreLabel.Text = lbScore.Score.ToString();
		m_view.PlayerNameLabel.Text = lbScore.PlayerName;
		
		if (ServiceLocator.Get.GetService<AccountModel>().UUID == lbScore.UUID)
		{	
			m_view.PlayerNameLabel.SetColor(m_view.PlayerNameColor);
		}
		else
		{
			m_view.PlayerNameLabel.SetColor(m_view.NonPlayerNameColor);	
		}		
	}
	
	private void OnClick(IUIObject obj)
	{
	}
}
