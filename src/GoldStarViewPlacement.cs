/// <summary>
/// Places a gold star of the song results.
/// </summary>
public class GoldStarViewPlacement : PrefabGenericObjectPlacement<GoldStarView>
{
}
