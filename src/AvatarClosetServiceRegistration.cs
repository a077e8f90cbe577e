/// <summary>
/// Closes the generic registration base over AvatarClosetModel, adding no members.
/// </summary>
public class AvatarClosetServiceRegistration : GenericMBServiceRegistration<AvatarClosetModel> {}
