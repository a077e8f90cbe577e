/// <summary>
/// Screen view exposing a header label and two offer panels. Each property returns the object its
/// placement manages, so the matching placement field must be assigned before that property is
/// read.
/// </summary>
public class EarnFreeGoldNotesView : SongMgmtScreenViewBase
{
    public OfferPanelPlacement m_notesForAppsOfferPanelPlacement;
    public OfferPanelPlacement m_referAFriendOfferPanelPlacement;
    public LLLabelPlacement m_headerLabelPlacement;

    public SpriteText HeaderLabel
    {
        get { return m_headerLabelPlacement.ManagedObject; }
    }

    public OfferPanelView NotesForAppsOfferPanelView
    {
        get { return m_notesForAppsOfferPanelPlacement.ManagedObject; }
    }

    public OfferPanelView ReferAFriendOfferPanelView
    {
        get { return m_referAFriendOfferPanelPlacement.ManagedObject; }
    }
}
