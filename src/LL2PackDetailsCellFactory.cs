/// <summary>
/// Cell factory for pack detail cells; all its behavior comes from the generic factory.
/// </summary>
public class LL2PackDetailsCellFactory :
    GenericCellViewFactory<LL2PackDetailsCellView>
{
}
