/// <summary>
/// Scene presenter with id "assetdownload" whose default place is the asset download screen;
/// binding does nothing.
/// </summary>
public class AssetDownloadScenePresenter:ScenePresenter<SimpleScreenSetModel, AssetDownloadSceneView> {

	public static new readonly string ID = "assetdownload";
	public override string Id { get{ return ID;} }

	protected override Place DefaultPlace {
		get { return AssetDownloadScreen.PLACE; }
	}

	#region PagePresenterBase
	public override void Bind() {}
	#endregion
}
