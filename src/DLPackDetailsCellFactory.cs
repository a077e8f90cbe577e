/*
 * Builds DLPackDetailsCellView cells through the generic cell view factory, adding nothing.
 */
using LL;

public class DLPackDetailsCellFactory : GenericCellViewFactory<DLPackDetailsCellView>
{
}
