/*
 * Fills the leaderboard scroll list with score cells. A header cell goes in at index 0 when the
 * model reports more scores above, and a footer cell is appended when more lie below. Both are
 * added before the base creates the score cells. Because the footer holds the last slot, later
 * items are placed one position earlier so they land above it. ClearItems also unbinds and
 * destroys both extra cells.
 */
using System;
using MiscUI;
using System.Collections.Generic;
using UnityEngine;

public class LeaderBoardListPresenter : ListPresenter<LeaderBoardModel, LeaderBoardListView, LeaderBoardScore, LeaderBoardScoreCellView, LeaderBoardScoreCellPresenter>
{
	private LeaderBoardHeaderCellView m_headerCellView;
	private LeaderBoardFooterCellView m_footerCellView;
	
	public LeaderBoardListPresenter()
	{
	}
		
	protected override List<LeaderBoardScore> ItemModelList
	{
		get
		{
			return ServiceLocator.Get.GetService<LeaderBoardModel>().Scores;
		}
	}
	
	protected override void CreateList(List<LeaderBoardScore> items)
	{
		if (Model.MoreAbove)
		{					
			m_headerCellView = m_view.NewHeaderCell();
			m_view.ScrollList.InsertItem(m_headerCellView.ListObject, 0);
			m_headerCellView.Presenter.Reset();
			m_headerCellView.Presenter.Bind();
			m_headerCellView.Presenter.Go();
		}
		
		if (Model.MoreBelow)
		{
			m_footerCellView = m_view.NewFooterCell();
			m_view.ScrollList.AddItem(m_footerCellView.ListObject);
			m_footerCellView.Presenter.Reset();
			m_footerCellView.Presenter.Bind();
			m_footerCellView.Presenter.Go();
		}
		
		base.CreateList(items);
	}
	
	protected override int NextAddItemPosition
	{
		get
		{
			int position = base.NextAddItemPosition;
			if (Model.MoreBelow)
			{
				position--;
			}
			return position;
		}
	}
	
	public override void ClearItems()
	{
		base.ClearItems();
		
		if (m_headerCellView != null)
		{
			m_headerCellView.Presenter.Unbind();
			UnityEngine.Object.Destroy(m_headerCellView.gameObject);
		}
		
		if (m_footerCellView != null)
		{
			m_footerCellView.Presenter.Unbind();
			UnityEngine.Object.Destroy(m_footerCellView.gameObject);
		}
	}
	
	protected override void AfterCreateListComplete()
	{
		int scrollIndex = Model.ScrollToItemIndex;
		int sizeOfList = Model.NumItems - 1;
		
		// Scrolls only for an index past the first and a list of at least 4 items. For example,
		// index 5 of 11 items gives 5 / 10 = 0.5 of the way down.
		if (scrollIndex > 0 && sizeOfList >= 3)
		{
			float percent = Mathf.Clamp((float)scrollIndex / (float)sizeOfList, 0.0f, 1.0f);
			m_view.ScrollList.ScrollListTo(percent);
		}
	}
}
