/// <summary>
/// Place named "asset_download", shared through the static PLACE instance.
/// </summary>
public class AssetDownloadScreen : Place {
    public static readonly AssetDownloadScreen PLACE = new AssetDownloadScreen();

    protected AssetDownloadScreen() : base( "asset_download") { }
}
