/*
 * List view of pack detail cells, made by DLPackDetailsCellFactory.
 */
using LL;

public class DLPackDetailsListView : GenericCellListView<DLPackDetailsCellView, DLPackDetailsCellFactory>
{
}
