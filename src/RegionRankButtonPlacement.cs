/// <summary>
/// Specializes the generic prefab object placement for RegionRankButtonView and adds no members.
/// </summary>
public class RegionRankButtonPlacement : PrefabGenericObjectPlacement<RegionRankButtonView> {}
