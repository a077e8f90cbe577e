/*
 * Screen view holding the header label and the song list view. The list is exposed as a plain
 * ListView, so callers cast its presenter.
 */
using UnityEngine;

public class LeaderBoardSongSelectionView : SongMgmtScreenViewBase
{
    public LLLabelPlacement m_headerLabel;
    public LeaderBoardSongSelectionListView m_listView;

    public SpriteText HeaderLabel
    {
        get
        {
            return m_headerLabel.ManagedObject;
        }
    }

    public ListView LeaderBoardSongSelectionListView
    {
        get
        {
            return m_listView;
        }
    }

    public override void Release()
    {
        base.Release();
        m_headerLabel.Delete();
    }
}
