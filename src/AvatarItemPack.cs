/*
 * Describes one purchasable avatar item pack from the store catalog, and loads its thumbnail and
 * asset bundle, preferring copies cached under the persistent data folder. Each load coroutine
 * first checks the cache file for the pack's Id. A readable file is used; an unreadable one is
 * deleted, and the coroutine runs itself again to take the download path, which writes the fetched
 * bytes to the cache on success. The URL properties switch between a file URL and the remote URL
 * depending on whether the cache file exists. ItemCachePath creates the cache directory on demand,
 * and WriteJson serialises the catalog fields but not the loaded texture or item.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class AvatarItemPack : JsonWriteable, IAvatarItemPack
{

    // Path for the downloaded items: Application.persistentDataPath/items
    private const string ItemCachePathFormat = "{0}/items";
    // Path to the thumbnail file: CachePath/ItemCachePath/Id.png
    private const string CachedThumbnailPathFormat = "{0}/{1}.png";
    // Path to the bundle file: CachePath/ItemCachePath/Id.unity3d
    private const string CachedItemBundlePathFormat = "{0}/{1}.unity3d";

	/// <summary>
	/// Id names both cache files, so it must be set before any load or cache check.
	/// </summary>
	public int Id { get; set; }
	
	public string Name { get; set; }
	
	public int Price { get; set; }
	
	public float Bonus { get; set; }

	public AvatarItem Item { get; set; }

	public Texture2D Thumbnail { get; set; }

	public bool Owned { get; set; }
    
    //Catalog info
    public AvatarItemType ItemType { get; set; }
    public bool Male { get; set; }
    public bool Female { get; set; }
    public ItemBonusType BonusType { get; set; }
    public ItemPurchaseCurrency CurrencyType { get; set; }
    public string ThumbnailDownloadUrl { get; set; }
    public string BundleDownloadUrlIOS { get; set; }
    public string BundleDownloadUrlAndroid { get; set; }

    private bool m_Loaded;
    public AvatarItemPack()
    {
    }

    // True if the thumbnail has been downloaded and cached, false otherwise
    public bool HasCachedThumbnail { get { return File.Exists(CachedThumbnailPath); } }

    public bool Loaded
    {
        get { return m_Loaded; }
        set { m_Loaded = value; }
    }

    /// <summary>
    /// Puts back the given defaults in place of the loaded thumbnail and item; it does not delete
    /// cached files or change Loaded.
    /// </summary>
    public void UnLoad(Texture2D defaultTexture, AvatarItem defaultAvatarItem)
    {
        Thumbnail = defaultTexture;
        Item = defaultAvatarItem;
    }

    // True if the item's bundle has been downloaded and cached
    public bool HasCachedItemBundle { get { return File.Exists(CachedItemBundlePath); } }

    // If the thumbnail is cached the local path, if not, the global path
    private string ThumbnailUrl { get { return HasCachedThumbnail ? string.Format("file://{0}", CachedThumbnailPath.Replace("\\", "/")) : ThumbnailDownloadUrl; } }

    // If the item bundle is cached the local path, if not, the global path
    private string ItemBundleUrl { get { return HasCachedItemBundle ? string.Format("file://{0}", CachedItemBundlePath.Replace("\\", "/")) : Application.platform == RuntimePlatform.IPhonePlayer ? BundleDownloadUrlIOS : BundleDownloadUrlAndroid; } }

    // Path to the local thumbnail file
    private string CachedThumbnailPath { get { return string.Format(CachedThumbnailPathFormat, ItemCachePath, Id); } }

    // Path to the local bundle file
    private string CachedItemBundlePath { get { return string.Format(CachedItemBundlePathFormat, ItemCachePath, Id); } }

    // Loads the thumbnail (either form cache or global)
    public IEnumerator LoadThumbnail()
    {
        if (File.Exists(CachedThumbnailPath))
        {
            byte[] FileData = File.ReadAllBytes(CachedThumbnailPath);
            // The 8 by 8 size is only a starting size; LoadImage resizes the texture to the
            // decoded image.
            Texture2D newTexture = new Texture2D(8, 8);

            if (newTexture.LoadImage(FileData))
                Thumbnail = newTexture;
            else
            {
                Debug.LogError("[" + Time.time + "] - " + GetType() + "::LoadThumbnail() - Thumbnail has problems. Re-downloading " + ThumbnailUrl);

                // Once the file is gone, the recursive call finds no cache and downloads instead;
                // its yields are forwarded so this coroutine waits for that download to finish.
                if (File.Exists(CachedThumbnailPath))
                    File.Delete(CachedThumbnailPath);

                IEnumerator reload = LoadThumbnail();
                while (reload.MoveNext())
                    yield return reload.Current;
            }

            // Stops here so a cached load never falls through to the download code below.
            yield break;
        }

        WWW www = new WWW(ThumbnailUrl);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("[" + Time.time + "] - " + GetType() + "::LoadThumbnail() - Download error on " + ThumbnailUrl + " Error = " + www.error);
            yield break;
        }

        // A missing texture, or one that is exactly 8 by 8, is treated as a failed decode and is
        // neither kept nor cached, so the next call tries again.
        if (www.texture == null || (www.texture.width == 8 && www.texture.height == 8))
        {
            Debug.LogError("[" + Time.time + "] - " + GetType() + "::LoadThumbnail() - Thumbnail has problems. Cannot Open " + ThumbnailUrl);
            yield break;
        }

        Thumbnail = www.texture;

        // The raw downloaded bytes, not a re-encoded texture, are written, so the cached branch
        // later decodes the same data.
        if (!File.Exists(CachedThumbnailPath))
            File.WriteAllBytes(CachedThumbnailPath, www.bytes);
    }

    // Loads the item bundle (either form cache or global)
    public IEnumerator LoadItemBundle()
    {
        if (File.Exists(CachedItemBundlePath))
        {
            byte[] FileData = File.ReadAllBytes(CachedItemBundlePath);
            // The bundle is built from the file bytes in memory and awaited before its contents
            // are read.
            AssetBundleCreateRequest BundleFromDisk = AssetBundle.CreateFromMemory(FileData);
            yield return BundleFromDisk;
            // A corrupt or truncated file gives no bundle, or one without a GameObject main asset,
            // and so no Item.
            Item = null;
            if (BundleFromDisk.assetBundle != null)
            {
                Object[] diskBundleData = BundleFromDisk.assetBundle.LoadAll();
                Debug.Log("Bundle Count = " + diskBundleData.Length);
                GameObject diskMainAsset = BundleFromDisk.assetBundle.mainAsset as GameObject;
                if (diskMainAsset != null)
                    Item = diskMainAsset.GetComponent<AvatarItem>();
                // Unloading with false frees the bundle but keeps the objects loaded from it, so
                // Item stays usable.
                BundleFromDisk.assetBundle.Unload(false);
            }

            if (Item == null)
            {
                // ItemBundleUrl is read before the file is deleted, so the log shows the file URL
                // of the bad cache.
                Debug.LogError("[" + Time.time + "] - " + GetType() + "::LoadItemBundle() - Bundle has problems. Re-downloading " + ItemBundleUrl);
                
                if (File.Exists(CachedItemBundlePath))
                    File.Delete(CachedItemBundlePath);

                // With the cache file removed, the recursive call downloads from the platform URL
                // and its steps are forwarded.
                IEnumerator reload = LoadItemBundle();
                while (reload.MoveNext())
                    yield return reload.Current;
            }

            yield break;
        }

        WWW www = new WWW(ItemBundleUrl);
        yield return www;

        if (www.error != null)
        {
            Debug.LogError("[" + Time.time + "] - " + GetType() + "::LoadItemBundle() - Download error on " + ItemBundleUrl + " Error = " + www.error);
            yield break;
        }

        if (www.assetBundle == null)
        {
            Debug.LogError("[" + Time.time + "] - " + GetType() + "::LoadItemBundle() - Bundle has problems. Cannot Open " + ItemBundleUrl);
            yield break;
        }

        Object[] bundleData = www.assetBundle.LoadAll();
        Debug.Log("Bundle Count = " + bundleData.Length);

        GameObject mainAsset = www.assetBundle.mainAsset as GameObject;
        Item = mainAsset != null ? mainAsset.GetComponent<AvatarItem>() : null;

        // A bundle without a GameObject main asset or an AvatarItem is unloaded with its objects and
        // never cached, so it is downloaded again on the next call.
        if (Item == null)
        {
            www.assetBundle.Unload(true);
            yield break;
        }

        // Caching happens only after the bundle produced an Item, so a bad download is never
        // stored.
        if (!File.Exists(CachedItemBundlePath))
            File.WriteAllBytes(CachedItemBundlePath, www.bytes);

        // As in the cached branch, the bundle is released while Item's objects remain.
        www.assetBundle.Unload(false);
    }

    // Directory to download items to
    private static string ItemCachePath
    {
        // Each read checks for the directory, creates it if needed, and returns its absolute path.
        get
        {
            string cacheDir = string.Format(ItemCachePathFormat, Application.persistentDataPath);
            DirectoryInfo fullCacheDir = new DirectoryInfo(cacheDir);

            if (!fullCacheDir.Exists)
                fullCacheDir.Create();

            return fullCacheDir.FullName;
        }
    }

    public void WriteJson(LitJson.JsonWriter w)
    {
        w.WriteObjectStart();
        JsonUtil.WriteProp("Id", Id, w);
        JsonUtil.WriteProp("Name", Name, w);
        JsonUtil.WriteProp("Price", Price, w);
        // Bonus is written as its string form while the enum fields are written as integers;
        // Thumbnail, Item and Loaded are not written.
        JsonUtil.WriteProp("Bonus", Bonus.ToString(), w);
        JsonUtil.WriteProp("Owned", Owned, w);
        JsonUtil.WriteProp("ItemType", (int)ItemType, w);
        JsonUtil.WriteProp("Male", Male, w);
        JsonUtil.WriteProp("Female", Female, w);
        JsonUtil.WriteProp("BonusType", (int)BonusType, w);
        JsonUtil.WriteProp("CurrencyType", (int)CurrencyType, w);
        JsonUtil.WriteProp("ThumbnailDownloadUrl", ThumbnailDownloadUrl, w);
        JsonUtil.WriteProp("BundleDownloadUrlIOS", BundleDownloadUrlIOS, w);
        JsonUtil.WriteProp("BundleDownloadUrlAndroid", BundleDownloadUrlAndroid, w);
        w.WriteObjectEnd();
    }
}
