/// <summary>
/// Cell factory specialised for venue cell views in the venue list.
/// </summary>
public class VenueCellFactory : GenericCellViewFactory<VenueCellView>
{
}
