/// <summary>
/// Registers SongLibraryModel through the generic MonoBehaviour service registration, unchanged.
/// </summary>
public class SongLibraryModelServiceRegistration : GenericMBServiceRegistration<SongLibraryModel>
{
}
