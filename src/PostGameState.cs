/// <summary>
/// Internal post-game stages, running from Inactive through the points, bonus and star tallies to
/// Finished.
/// </summary>
enum PostGameState {
	Inactive,
	PointsTally,
	ItemBonusTally,
	TotalPointsTally,
	SilverStarTally,
	SongStarTally,
	Finished
}
