/// <summary>
/// Cell view factory specialized to build full-cell ad cell views.
/// </summary>
public class LL2FullCellAdCellFactory : GenericCellViewFactory<LL2FullCellAdCellView>
{
}
