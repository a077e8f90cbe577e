/*
 * Holds one leaderboard row, either filled by the XML mapper or built from name, rank and score.
 * ToString shows only rank, player and score.
 */
using System;

public class LeaderBoardScore : Model
{
	public LeaderBoardScore()
	{}
	
	public LeaderBoardScore(string playerName, int rank, int score)
	{
		this.PlayerName = playerName;
		this.Rank = rank;
		this.Score = score;
	}
	
	public int Rank {get; set;}
	public string UUID {get; set;}
	public string PlayerName {get; set;}
	public int Score {get; set;}
	public DateTime ScoreDate {get; set;}

	public override string ToString ()
	{
		return 
			"LeaderBoardScore[Rank=" + Rank + 
			", Player=" + PlayerName + 
			", Score=" + Score + 
		"]";
	}
}
