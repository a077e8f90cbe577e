using UnityEngine;
using System;

/// <summary>
/// The base view that will contain the logic for all of the subviews that live inside the store screen.
/// </summary>
public class StoreView : SongMgmtScreenViewBase
{
    //Top level navigation tabs
    public LLStateToggleButtonPlacement m_filterLibraryButton;
    public LLStateToggleButtonPlacement m_filterPaidButton;
    public LLStateToggleButtonPlacement m_filterFreeButton;
    
    //subviews
    public StorePaidView m_storePaidView;
    public StoreLibraryView m_storeLibraryView;
    public StoreFreeView m_storeFreeView;

    /// <summary> Used to install the prefabs into the local code. </summary>
    private bool m_init;

    /// <summary>
    /// Create New SubView Views for each major feature. These are the actual views that
    /// will get passed to the invoking presenter.
    /// </summary>
    /// <returns></returns>
    public StorePaidView NewStorePaidView()
    {
        // The same inspector instance is reset and returned each time; nothing new is
        // instantiated.
        m_storePaidView.Reset();
        return m_storePaidView;
    }

    /// <summary>
    /// Create the main view for the Library view of the Store.
    /// </summary>
    /// <returns></returns>
    public StoreLibraryView NewStoreLibraryView()
    {
        m_storeLibraryView.Reset();
        return m_storeLibraryView;
    }

    /// <summary>
    /// Create the subview for the "Free Songs" part of the Store.
    /// </summary>
    /// <returns></returns>
    public StoreFreeView NewStoreFreeView()
    {
        m_storeFreeView.Reset();
        return m_storeFreeView;
    }

    /// <summary>
    /// Called to return a reference to the SubView tab buttons.
    /// </summary>
    /// <param name="type">The selected subview.</param>
    /// <returns>A reference to the UIStateToggleBtn that correlates with the passed in StoreSubViewType.</returns>
    public UIStateToggleBtn GetSubviewTab(StoreSubViewType type)
    {
        // The index is clamped, so any enum value returns some tab and never throws.
        return m_subviewTabs[SubviewTabIx(type)];
    }

    /// <summary>
    /// Called to update the SubView Tab that will display the correct colors for selected or
    /// unselected.
    /// </summary>
    /// <param name="type"></param>
    public void UpdateSelectedFilterTab(StoreSubViewType type)
    {
        // Exactly one tab is marked selected; all others are set to the unselected state.
        UpdateSelectedTab(m_subviewTabs, SubviewTabIx(type), FILTER_FONT_SELECTED, FILTER_FONT_UNSELECTED);
    }

    /// <summary>
    /// Called to return the index for the passed in StoreSubViewType.
    /// </summary>
    /// <param name="t">The StoreSubViewType enum to get the relative index for.</param>
    /// <returns>The correct index for the passed in StoreSubViewType.</returns>
    private int SubviewTabIx(StoreSubViewType t)
    {
        // note - subview type is one-based, so we need to adjust for the array indexing .
        return Mathf.Clamp((int) t - 1, 0, m_subviewTabs.Length - 1);
    }

    private void UpdateSelectedTab(UIStateToggleBtn[] tabs, int selectedIx, Color selectedFont, Color unselectedFont)
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            if (i == selectedIx)
            {
                // State 1 is the toggle's on state and 0 its off state.
                tabs[i].SetState(1); // actually uses on vs off state
                // Each tab must have a SpriteText child; otherwise GetComponentInChildren returns
                // null here.
                tabs[i].GetComponentInChildren<SpriteText>().SetColor(selectedFont);
            }
            else
            {
                tabs[i].SetState(0);
                tabs[i].GetComponentInChildren<SpriteText>().SetColor(unselectedFont);
            }
        }
    }

    /// <summary> Colors for tab buttons. </summary>
    private static Color FILTER_FONT_SELECTED = Color.white;
    private static Color FILTER_FONT_UNSELECTED = Color.black;

    /// <summary> Array of subview tabs. </summary>
    private UIStateToggleBtn[] m_subviewTabs;

    public override void Reset()
    {
        base.Reset();
        // Init runs after base.Reset, and it must run before GetSubviewTab or
        // UpdateSelectedFilterTab is used.
        Init();
    }

    /// <summary>
    /// Handles all of the local reference that don't need to be re-initted if the
    /// screen gets reset.
    /// </summary>
    private void Init()
    {
        if (!m_init)
        {
            // The array order must match SubviewTabIx: library, paid, free.
            m_subviewTabs = new UIStateToggleBtn[] {m_filterLibraryButton.ManagedObject, 
                                                    m_filterPaidButton.ManagedObject,
                                                    m_filterFreeButton.ManagedObject};
        }
    }
}
