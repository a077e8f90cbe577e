/*
 * Placement that binds the LL2DifficultyLevelView prefab for the generic placement presenter.
 */
using UnityEngine;

public class LL2DifficultyLevelPlacement : PrefabGenericObjectPlacement<LL2DifficultyLevelView>
{

}
