/*
 * Holds the placements for the store's four sort radio buttons, the genre button and the genre
 * list, exposing each control through its placement's ManagedObject. Release runs the base
 * release, then deletes every placement and releases the genre list view.
 */
using UnityEngine;

public class DLSongPackStoreView : StoreSubviewView
{
    public LLRadioButtonPlacement m_hotButton;
    public LLRadioButtonPlacement m_newButton;
    public LLRadioButtonPlacement m_nameButton;
    public LLRadioButtonPlacement m_freeButton;
    public LLButtonPlacement m_genreButton;
    public ListView m_genreListView;

    public ListView GenreListView
    {
        get { return m_genreListView; }
    }

    /// <summary>
    /// Typed as a plain UIButton, unlike the four radio buttons below.
    /// </summary>
    public UIButton GenreButton
    {
        get { return m_genreButton.ManagedObject; }
    }
    
    public UIRadioBtn HotButton
    {
        get { return m_hotButton.ManagedObject; }
    }
    
    public UIRadioBtn NewButton
    {
        get { return m_newButton.ManagedObject; }
    }

    public UIRadioBtn NameButton
    {
        get { return m_nameButton.ManagedObject; }
    }

    public UIRadioBtn FreeButton
    {
        get { return m_freeButton.ManagedObject; }
    }

    public override void Release()
    {
        base.Release();
        
        m_freeButton.Delete();
        m_genreButton.Delete();
        m_hotButton.Delete();
        m_nameButton.Delete();
        m_newButton.Delete();
        m_genreListView.Release();
    }
}
