/*
 * Base view for store tabs, exposing the list view that presenters drive.
 */
using UnityEngine;
public class StoreSubviewView : MBView
{
    public ListView       m_listView;

    public ListView ListView
    {
        get { return m_listView; }
    }
}
