/*
 * Holds a paged leaderboard for one song, difficulty and region. The base load fetches the default
 * view, or the top list after LoadTopList. AddMoreAbove and AddMoreBelow fetch further pages and
 * merge them at the start or end of the list. Changing song, difficulty or region to a different
 * value resets the scores and marks the model unloaded. The rank and index properties derive from
 * the current list, and ScrollToItemIndex records where a view should position after each change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TWLeaderBoardModel : AbstractTWSModel<GetLeaderBoardRequest>, LeaderBoardModel
{
	private static string[] REGION_TYPES = new string[] { 
		RegionType.GLOBAL, 
		RegionType.COUNTRY, 
		RegionType.REGION, 
		RegionType.CITY };

	private bool m_loadTop = false;
	private int m_scrollToItemIx = 0;
	
	private List<LeaderBoardScore> m_scores;
	private SongModel m_song;
	
	private DifficultyLevelModel m_difficultyLevel;
	
	private string m_curRegionType;
	
	private int m_nextStartBelow = 0;
	private int m_pageSize = 50;
			
	public string[] RegionTypes
	{
		get { return REGION_TYPES; }
	}
	
	public string CurRegionType {
		get { return m_curRegionType;  }
		set
		{
			// Only a change from an existing value resets; the first assignment just stores it.
			if (m_curRegionType != null && m_curRegionType != value)
			{
				Reset();				
			}
			m_curRegionType = value;
		}
	}

	public int PageSize {
		get { return m_pageSize; }
	}
	
	public int RankOfFirstItem 
	{
		get 
		{
			if (m_scores == null || m_scores.Count == 0)
			{
				return -1;
			}
			else
			{
				return m_scores[0].Rank;
			}
		}		
	}

	public int RankOfLastItem
	{
		get
		{
			if (m_scores == null || m_scores.Count == 0)
			{
				return -1;
			}
			else
			{
				return m_scores[m_scores.Count -1].Rank;
			}			
		}
	}
	
	public int RankOfPlayerItem
	{
		get
		{
			int ix = PlayerItemIndex;
			if (ix == -1)
			{
				return -1;
			}
			else
			{
				return m_scores[ix].Rank;
			}
		}
	}
	
	public bool MoreAbove
	{
		get 
		{
			if (m_scores == null || m_scores.Count == 0)
			{
				return false;
			}
			else
			{
				// Rows above exist unless the first row has rank 1.
				return !(m_scores[0].Rank == 1);
			}
		}
	}

	public bool MoreBelow
	{
		get 
		{
			if (m_scores == null || m_scores.Count == 0)
			{
				return false;
			}
			else
			{
				// m_nextStartBelow is set to PageSize on each full load and to -1 once a below
				// page comes back short, which ends paging down.
				return m_nextStartBelow > 0;
			}
		}
	}
	
	public int NumItems
	{
		get { return m_scores != null ? m_scores.Count : 0; }
	}
	
	public int PlayerItemIndex
	{
		get
		{
			if (m_scores == null || m_scores.Count == 0)
			{
				return -1;
			}
			else
			{
				// Rows are matched by account id. The first match wins, and the result is -1 if
				// there is none.
				string playerUUID = AccountModel.UUID;
				
				for (int i = 0; i < m_scores.Count; i++)
				{
					LeaderBoardScore score = m_scores[i];
					if (score.UUID == playerUUID)
					{
						return i;
					}
				}
				
				return -1;
			}
		}
	}
	
	public SongModel Song {
		get { return m_song;  }
		set
		{
			if (m_song != null && m_song.Id != value.Id)
			{
				Reset();				
			}
			m_song = value;
		}
	}
	
	public DifficultyLevelModel DifficultyLevel {
		get { return m_difficultyLevel;  }
		set
		{
			if (m_difficultyLevel != null && m_difficultyLevel.DifficultyLevel != value.DifficultyLevel)
			{
				Reset();				
			}
			m_difficultyLevel = value;
		}
	}
	
	public List<LeaderBoardScore> Scores
	{
		get { return m_scores; }
	}
	
	public int ScrollToItemIndex
	{
		get { return m_scrollToItemIx; }
	}
	
	public void AddMoreAbove()
	{
		StartCoroutine(DoAddPage(true));
	}

	public void AddMoreBelow()
	{
		StartCoroutine(DoAddPage(false));
	}

	public IEnumerator DoAddPage(bool above)
	{
		int start = 0;
		int limit = PageSize;
		if (above)
		{
			int playerItemIx = PlayerItemIndex;
			if (playerItemIx >= 0)
			{
				// Traced: player index 0 gives start 0, index 30 gives ceil(0.6) = 1, so -50, and
				// index 70 gives ceil(1.4) = 2, so -100.
				start = Mathf.CeilToInt(((float)playerItemIx / 50.0f)) * -50;
			}
			
			// The scroll target is just past the rows being prepended. A first rank of 12 gives
			// min(12, 50) = 12 and index 13; a first rank of 200 gives 51.
			int numLoading = Mathf.Min(RankOfFirstItem, limit);
			m_scrollToItemIx = numLoading + 1;
		}
		else // below
		{
			start = m_nextStartBelow;
			
			// Below loads keep the view on the current last row.
			m_scrollToItemIx = NumItems - 1;
		}
		
		GetLeaderBoardRequest req = ServiceLocator.Get.GetService<LeaderBoardService>().LoadLeaaderBoardSection(AccountModel.UUID, Song.Id, DifficultyLevel.DifficultyLevel, CurRegionType, start, limit);
		yield return StartCoroutine(req.Execute(this));
		
		if (req.IsError)
		{
			Debug.LogError("LeaderBoardModel: Error loading additional page: above=" + above + ", error=" + req.Error);
		}
		else 
		{
			// If no list exists yet, the page becomes the list as is, and m_nextStartBelow is not
			// advanced.
			if (m_scores == null)
			{
				m_scores = req.Scores;
			}
			else 
			{				
				if (above)
				{
					m_scores.InsertRange(0, req.Scores);
				}
				else
				{
					// A short page, such as 20 of 50, marks the end with -1. A full page advances
					// the start by PageSize, for example from 50 to 100.
					if (req.Scores.Count < limit)
					{
						m_nextStartBelow = -1;
					}
					else 
					{
						m_nextStartBelow = m_nextStartBelow + PageSize;
					}
					
					m_scores.AddRange(req.Scores);
				}
			}			
			
			
			// LoadSuccess is reported only when the page request succeeded; an error is only
			// logged.
			LoadSuccess();
		}
	}
	
	public void Reset()
	{
		m_scores = null;
		// m_nextStartBelow is not cleared here; the next full load sets it again.
		m_loadTop = false;
		m_scrollToItemIx = 0;
		
		Unloaded();
	}
	
	protected override IEnumerator DoLoadCoroutine()
	{
		if (m_curRegionType == null)
		{
			m_curRegionType = RegionType.GLOBAL;
		}
		
		// Each full load restarts downward paging one page past the start.
		m_nextStartBelow = PageSize;
		
		yield return StartCoroutine(base.DoLoadCoroutine());
	}

	protected override GetLeaderBoardRequest CreateLoadRequest()
	{
		GetLeaderBoardRequest req = ServiceLocator.Get.GetService<LeaderBoardService>().LoadLeaaderBoard(AccountModel.UUID, Song.Id, DifficultyLevel.DifficultyLevel, CurRegionType, m_loadTop);
		// The top flag is used by one request only, so later reloads return to the default view.
		m_loadTop = false;
		return req;
	}
	
	public void LoadTopList()
	{
		Reset();
		
		// The flag is set after Reset, which would otherwise clear it.
		m_loadTop = true;
		Load();
		
	}

	protected override void ProcessSuccessResponse(GetLeaderBoardRequest req)
	{
		m_scores = req.Scores;
		// Clamp moves a missing player (-1) to index 0; a player at row 7 scrolls to 7.
		m_scrollToItemIx = Mathf.Clamp(PlayerItemIndex, 0, NumItems);
	}
	
	protected override void DoUnload()
	{
		Reset();
	}
	
}
