using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// A temp fix - present the client with 1 item.
/// </summary>
public class PreloadedAvatarItemPack : MonoBehaviour, JsonWriteable, IAvatarItemPack
{
    // Public fields.
    public string nameLStr;
    public float bonus;
    public ItemBonusType bonusType;
    public AvatarItem itemPrefab;
    
    /// <summary>
    /// Every setter here ignores what is assigned. Values come from the inspector fields and
    /// itemPrefab, and these getters throw if itemPrefab is not assigned.
    /// </summary>
    public int Id
    {
        get { return itemPrefab.Id; }
        set { /* Do nothing*/ }
    }

    public AvatarItemType ItemType { get { return itemPrefab.itemType; } set { /* Do nothing*/ } }

    /// <summary>
    /// When the LStr lookup gives null or empty, the key itself is shown as the name.
    /// </summary>
    public string Name { get { return !string.IsNullOrEmpty(LStr.Get(nameLStr)) ? LStr.Get(nameLStr) : nameLStr; } set { /* Do nothing*/ } }

    public int Price { get { return 0; } set { /* Do nothing*/ } }

    public ItemPurchaseCurrency CurrencyType { get { return ItemPurchaseCurrency.SilverStars; } set { /* Do nothing*/ } }

    public float Bonus { get { return bonus; } set { /* Do nothing*/ } }

    public ItemBonusType BonusType { get { return bonusType; } set { /* Do nothing*/ } }

    public AvatarItem Item { get { return itemPrefab; } set { /* Do nothing*/ } }

    public Texture2D Thumbnail { get { return itemPrefab.thumbnail; } set { /* Do nothing*/ } }

    /// <summary>
    /// Always owned, free and cached, so callers have nothing to fetch, and the load coroutines end
    /// at once.
    /// </summary>
    public bool Owned { get { return true; } set { /* Do nothing*/ } }

    public bool Male { get { return itemPrefab.maleUsable; } set { /* Do nothing*/ } }

    public bool Female { get { return itemPrefab.femaleUsable; } set { /* Do nothing*/ } }

    /// <summary>
    /// The three URLs are the only members that keep an assigned value.
    /// </summary>
    public string ThumbnailDownloadUrl { get; set; }

    public string BundleDownloadUrlIOS { get; set; }

    public string BundleDownloadUrlAndroid { get; set; }

    public bool HasCachedThumbnail { get { return true; } set { /* Do nothing*/ } }

    public bool HasCachedItemBundle { get { return true; } set { /* Do nothing*/ } }

    public IEnumerator LoadThumbnail()
    {
        yield break;
    }

    public IEnumerator LoadItemBundle()
    {
        yield break;
    }

    public bool Loaded { get { return true; } set { /* Do nothing*/ } }

    public void UnLoad(Texture2D defaultTexture, AvatarItem defaultAvatarItem)
    {

    }
    public void WriteJson(JsonWriter w)
    {
        Debug.LogError(GetType() + "::WriteJson() - Is not complete.  Not expected to be used.");
    }

}
