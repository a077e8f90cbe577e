/*
 * Holds the scene references for the paid song pack store: four radio button placements, a Genre
 * button placement and the genre list view. Each button property returns its placement's
 * ManagedObject, so callers work with the UIRadioBtn or UIButton itself.
 */
using MullPersistence;
using UnityEngine;

/// <summary>
/// Represents a store view that allows the user to purchase song packs.
/// </summary>
public class LL2SongStoreView : StoreSubviewView
{
    public LLRadioButtonPlacement m_hotButton;
    public LLRadioButtonPlacement m_newButton;
    public LLRadioButtonPlacement m_nameButton;
    public LLRadioButtonPlacement m_freeButton;
    public LLButtonPlacement m_genreButton;
    public ListView m_genreListView;

    public ListView GenreListView
    {
        get
        {
            return m_genreListView;
        }
    }

    /// <summary>
    /// Unlike the four radio buttons, Genre is a plain button that the presenter toggles.
    /// </summary>
    public UIButton GenreButton
    {
        get
        {
            return m_genreButton.ManagedObject;
        }
    }

    public UIRadioBtn HotButton
    {
        get
        {
            return m_hotButton.ManagedObject;
        }
    }

    public UIRadioBtn NewButton
    {
        get
        {
            return m_newButton.ManagedObject;
        }
    }

    public UIRadioBtn NameButton
    {
        get
        {
            return m_nameButton.ManagedObject;
        }
    }

    public UIRadioBtn FreeButton
    {
        get
        {
            return m_freeButton.ManagedObject;
        }
    }
  
}
