/*
 * Paged leaderboard for a song and difficulty, where the scores cover a window of ranks. MoreAbove
 * and MoreBelow report whether further pages exist. DoAddPage is a coroutine whose flag picks
 * whether the page goes above or below.
 */
using System.Collections.Generic;
using System.Collections;

public interface LeaderBoardModel: CoLoadableModel {
	
	string[] RegionTypes {get;}
	string CurRegionType {get;set;}
	int PageSize {get;}
	int RankOfFirstItem {get;}
	int RankOfLastItem {get;}
	int RankOfPlayerItem {get;}

	bool MoreAbove{get;}
	bool MoreBelow{get;}
	int NumItems {get;}
	int PlayerItemIndex {get;}
	
	SongModel Song {get; set;}
	
	DifficultyLevelModel DifficultyLevel{get; set;}
	
	List<LeaderBoardScore> Scores {get;}
	
	int ScrollToItemIndex{get;}
	
	void AddMoreAbove();
	void AddMoreBelow();
	void LoadTopList();
	IEnumerator DoAddPage(bool above);
	void Reset();
	
}
