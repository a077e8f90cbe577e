/// <summary>
/// Scene view with no components of its own.
/// </summary>
public class AssetDownloadSceneView : MBView {
	// no special components for now.
}
