/// <summary>
/// Registers GoldNoteStoreModel through the generic MonoBehaviour service registration and adds
/// nothing of its own.
/// </summary>
public class GoldNoteStoreServiceRegistration : GenericMBServiceRegistration<GoldNoteStoreModel>
{}
