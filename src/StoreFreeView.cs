using UnityEngine;

/// <summary>
/// This is the view object for the "Free" subview of the store. It holds a reference to the
/// prefab for the alert shown when there are no free songs.
/// </summary>
public class StoreFreeView : StoreSubviewView
{
    /// <summary>
    /// The alert prefab is kept on the view and exposed read-only.
    /// </summary>
    public ModalAlertPopupView m_noFreeSongsAlertPrefab;

    public ModalAlertPopupView NoFreeSongsAlertPrefab
    {
        get
        {
            return m_noFreeSongsAlertPrefab;
        }
    }
}
