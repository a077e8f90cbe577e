/*
 * Avatar item pack contract covering catalog data, ownership and gender flags, bonus and currency
 * types, and per-platform bundle URLs. It also declares coroutine loaders for the thumbnail and
 * the item bundle, and can be serialized through JsonWriteable.
 */
using System.Collections;
using UnityEngine;

public interface IAvatarItemPack : JsonWriteable {
    int Id { get; set; }
    string Name { get; set; }
    int Price { get; set; }
    float Bonus { get; set; }
    AvatarItem Item { get; set; }
    Texture2D Thumbnail { get; set; }
    bool Owned { get; set; }
    AvatarItemType ItemType { get; set; }
    bool Male { get; set; }
    bool Female { get; set; }
    ItemBonusType BonusType { get; set; }
    ItemPurchaseCurrency CurrencyType { get; set; }
    string ThumbnailDownloadUrl { get; set; }
    string BundleDownloadUrlIOS { get; set; }
    string BundleDownloadUrlAndroid { get; set; }
    bool HasCachedThumbnail{ get; }
    bool HasCachedItemBundle{ get; }
    /// <summary>
    /// Returns an IEnumerator so that Unity can run the load as a coroutine; LoadItemBundle follows
    /// the same pattern.
    /// </summary>
    IEnumerator LoadThumbnail();
    IEnumerator LoadItemBundle();
    bool Loaded { get; set; }
    /// <summary>
    /// The caller supplies the default texture and default avatar item.
    /// </summary>
    void UnLoad(Texture2D defaultTexture,AvatarItem defaultAvatarItem);
}
