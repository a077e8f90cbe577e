/// <summary>
/// Placement typed for DifficultyLevelView objects, adding no members of its own.
/// </summary>
public class DifficultyLevelPlacement : PrefabGenericObjectPlacement<DifficultyLevelView> {}
