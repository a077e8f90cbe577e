/// <summary>
/// Cell factory typed for DLFullCellAdCellView; the generic base supplies all behaviour.
/// </summary>
public class DLFullCellAdCellFactory : GenericCellViewFactory<DLFullCellAdCellView>
{

}
