/*
 * Score cell list view that also creates header and footer cells from their prefabs. Each clone's
 * cell component is reset before it is returned, so its list button already has its child controls
 * and size.
 */
using MiscUI;
using UnityEngine;

public class LeaderBoardListView : GenericCellListView<LeaderBoardScoreCellView, LeaderBoardScoreCellFactory>
{		
	public LeaderBoardHeaderCellView m_headerCellPrefab;
	public LeaderBoardFooterCellView m_footerCellPrefab;
	
	public LeaderBoardListView()
	{
	}
	
	public LeaderBoardHeaderCellView NewHeaderCell()
	{				
		LeaderBoardHeaderCellView newCell = (GameObject.Instantiate(m_headerCellPrefab.gameObject) as GameObject).GetComponent<LeaderBoardHeaderCellView>();
		newCell.Reset();
		return newCell;
	}
	
	public LeaderBoardFooterCellView NewFooterCell()
	{				
		LeaderBoardFooterCellView newCell = (GameObject.Instantiate(m_footerCellPrefab.gameObject) as GameObject).GetComponent<LeaderBoardFooterCellView>();
		newCell.Reset();
		return newCell;
	}
}
