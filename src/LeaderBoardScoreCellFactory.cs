/*
 * Cell factory typed to leaderboard score cell views; it adds no behaviour of its own.
 */
using MiscUI;

public class LeaderBoardScoreCellFactory : GenericCellViewFactory<LeaderBoardScoreCellView>
{
	public LeaderBoardScoreCellFactory()
	{
	}
}
