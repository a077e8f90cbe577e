/// <summary>
/// Prefab placement specialised to the pack song cell view; adds no members.
/// </summary>
public class PackDetailsCellPlacement : PrefabGenericObjectPlacement<PackDetailsCellView>
{
}
