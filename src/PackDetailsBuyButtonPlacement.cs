/// <summary>
/// Prefab placement specialised to the pack buy button; adds no members.
/// </summary>
public class PackDetailsBuyButtonPlacement : PrefabGenericObjectPlacement<PackDetailsBuyButton>
{
}
