/// <summary>
/// Prefab placement specialised for the difficulty level view used on the charts screen.
/// </summary>
public class LL2ViewChartsLevelPlacement : PrefabGenericObjectPlacement<LL2DifficultyLevelView>
{
}
