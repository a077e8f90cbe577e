/// <summary>
/// Store screen view exposing only the header label from its placement.
/// </summary>
public class GoldNoteStoreView : SongMgmtScreenViewBase
{
    public LLLabelPlacement m_headerLabelPlacement;

    public SpriteText HeaderLabel
    {
        get { return m_headerLabelPlacement.ManagedObject; }
    }
}
