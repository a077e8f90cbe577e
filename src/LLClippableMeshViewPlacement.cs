/// <summary>
/// Specializes the generic prefab placement for ClippableMeshView objects, adding no members.
/// </summary>
public class LLClippableMeshViewPlacement : PrefabGenericObjectPlacement<ClippableMeshView> { }
