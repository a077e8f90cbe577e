/*
 * Turns an AvatarConfig into the visible avatar. It builds type-keyed lookups of body, head and
 * hair prefabs, swaps them onto the AvatarBody held by the presenter's view, attaches each
 * configured closet item, and stores or restores the config as JSON in PlayerPrefs. Edits such as
 * AddItem, SetBodyType or SetHairType change only Config, and nothing is shown until ApplyConfig
 * runs. ApplyConfig needs the closet service loaded; otherwise it defers itself until the closet
 * reports success. equiptItems records what the last ApplyConfig attached for each item type, and
 * ClearItemType works from it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class AvatarModel : MonoBehaviour, Model
{
    public const string AvatarConfigPlayerPrefsKey = "AvatarConfig";
    /// <summary>
    /// When this is left empty, InitAvatar fills it with the male and female bodies from the asset
    /// download service.
    /// </summary>
    public AvatarBody[] bodyPrefabs;

    public AvatarHead[] headPrefabs;

    public AvatarHair[] hairPrefabs;

    /// <summary>
    /// Fallback appearance used by DefaultConfig when no config is given or saved.
    /// </summary>
    public AvatarBodyType defaultBody;

    public AvatarSkinTone defaultSkin;

    public AvatarHeadType defaultHead;

    public AvatarHairType defaultHairStyle;

    public AvatarHairColor defaultHairColor;

    public AvatarPresenter avatarPresenter;

    /// <summary>
    /// Extra rotation applied to the body after each successful ApplyConfig; a zero vector skips
    /// it.
    /// </summary>
    public Vector3 rotation = Vector3.zero;
    /// <summary>
    /// When true, Awake builds the prefab lookups at once instead of waiting for the first load or
    /// apply.
    /// </summary>
    public bool m_initOnAwake = false;

    private const string BODY_TYPE_TOKEN = "BodyType";
    private const string SKIN_TONE_TOKEN = "SkinTone";
    private const string HEAD_TYPE_TOKEN = "HeadType";
    private const string HAIR_TYPE_TOKEN = "HairType";
    private const string HAIR_COLOR_TOKEN = "HairColor";
    private const string ITEM_IDS_TOKEN = "ItemIds";

    /// <summary>
    /// Hair choices per body. The hair setter replaces any value outside the active list with its
    /// first entry, so element 0 is the fallback: MaleBald for male, FemaleLong for female.
    /// </summary>
    public AvatarHairType[] m_hairTypesMale = new AvatarHairType[] { AvatarHairType.MaleBald, AvatarHairType.MaleLong, AvatarHairType.MaleShort };

    public AvatarHairType[] m_hairTypesFemale = new AvatarHairType[] { AvatarHairType.FemaleLong, AvatarHairType.FemaleMedium, AvatarHairType.FemaleShort };

    /// <summary>
    /// Head choices per body; as with hair, element 0 is the fallback when a requested head is not
    /// in the active list.
    /// </summary>
    public AvatarHeadType[] m_headsFemale = new AvatarHeadType[] { AvatarHeadType.FemaleA, AvatarHeadType.FemaleB, AvatarHeadType.FemaleC };

    public AvatarHeadType[] m_headsMale = new AvatarHeadType[] { AvatarHeadType.MaleA, AvatarHeadType.MaleB, AvatarHeadType.MaleC };

    /// <summary>
    /// Every value of the enum, so None is among the colour choices.
    /// </summary>
    public AvatarHairColor[] m_hairColors = (AvatarHairColor[])Enum.GetValues(typeof(AvatarHairColor));

    public AvatarSkinTone[] m_skinTones = (AvatarSkinTone[])Enum.GetValues(typeof(AvatarSkinTone));

    /// <summary>
    /// Default item ids per body. They are static and shared, and every use shown here either
    /// copies them into a new list or adds them one by one, so ItemIds edits never alter these
    /// arrays.
    /// </summary>
    public static int[] defaultItemsMale = new int[] { 201, 301, 600, 500};
    public static int[] defaultItemsFemale = new int[] { 211, 306, 604, 500};
	
	
    /// <summary>
    /// Raised at the end of an ApplyConfig that ran with the closet loaded, after items, scale and
    /// rotation are in place. On the deferred path it is raised only once the closet has loaded.
    /// </summary>
    public event EventHandler ConfigApplied;

    private AvatarConfig _config;

    private AvatarHairColor _hairColor;

    private Dictionary<AvatarBodyType, AvatarBody> availableBodies;

    private Dictionary<AvatarHeadType, AvatarHead> availableHeads;

    private Dictionary<AvatarHairType, AvatarHair> availableHairs;

    /// <summary>
    /// Item attached by the last ApplyConfig for each item type. It is rebuilt on every apply, so
    /// it can lag behind ItemIds edits made since then.
    /// </summary>
    private Dictionary<AvatarItemType, AvatarItem> equiptItems;

    /// <summary>
    /// Set only after all three dictionaries are filled, so InitAvatar builds them once.
    /// </summary>
    private bool m_hasInit;

    public AvatarConfig Config
    {
        get
        {
            return _config;
        }
        set
        {
            // Null falls back to a fresh default config, so Config is non-null after any
            // assignment.
            _config = value != null ? value : DefaultConfig;
        }
    }

    public static string ConfigurationFilePath
    {
        get
        {
            return string.Format("{0}/AvatarConfig.json", Application.persistentDataPath);
        }
    }

    /// <summary>
    /// Sums the bonuses of configured items whose bonus type is TotalScore; see GetItemBonuses.
    /// </summary>
    public float TotalScoreBonus
    {
        get
        {
            return GetItemBonuses(ItemBonusType.TotalScore);
        }
    }

    public void Pause()
    {
        if (Body != null)
        {
            Body.PauseAnimation();
        }
    }

    public void Resume()
    {
        if (Body != null)
        {
            Body.ResumeAnimation();
        }
    }

    /// <summary>
    /// These private properties read and write the live Body, not Config. Setting BodyType swaps in
    /// a whole body prefab from the lookup, so it must come before head, hair and skin, which are
    /// written onto whichever body is current.
    /// </summary>
    private AvatarBodyType BodyType
    {
        get
        {
            return Body.bodyType;
        }
        set
        {
            Body = availableBodies[value];
        }
    }

    private AvatarSkinTone SkinTone
    {
        get
        {
            return Body.SkinTone;
        }
        set
        {
            Body.SkinTone = value;
        }
    }

    private AvatarHeadType HeadType
    {
        get
        {
            return Body.Head.headType;
        }
        set
        {
            // IsFemale reads Config.BodyType, so the allowed heads follow the config. Example: a
            // female config asking for MaleB finds no match and gets FemaleA.
            AvatarHeadType[] options = ActiveHeadOptions;

            AvatarHeadType safeVal = options[0];
            foreach (AvatarHeadType val in options)
            {
                if (val == value)
                {
                    safeVal = val;
                    break;
                }
            }
            Body.Head = availableHeads[safeVal];
        }
    }

    private AvatarHairType HairType
    {
        get
        {
            // A body with no hair object is reported as MaleBald.
            return Body.Hair != null ? Body.Hair.hairType : AvatarHairType.MaleBald;
        }
        set
        {
            AvatarHairType[] options = ActiveHairTypeOptions;

            AvatarHairType safeVal = options[0];
            foreach (AvatarHairType val in options)
            {
                if (val == value)
                {
                    safeVal = val;
                    break;
                }
            }
            // MaleBald removes the hair object; any other allowed type is looked up in the hair
            // prefabs. Example: a male config asking for FemaleShort falls back to MaleBald and
            // ends up with no hair.
            Body.Hair = (safeVal != AvatarHairType.MaleBald) ? availableHairs[safeVal] : Body.Hair = null;

        }
    }

    private AvatarHairColor HairColor
    {
        get
        {
            return Body.Hair != null ? Body.Hair.HairColor : AvatarHairColor.None;
        }
        set
        {
            // With no hair object, the colour is dropped.
            if (Body.Hair != null)
            {
                Body.Hair.HairColor = value;
            }
        }
    }


    /// <summary>
    /// Built anew on each read, and it always carries the male default item list.
    /// </summary>
    private AvatarConfig DefaultConfig
    {
        get
        {
            return new AvatarConfig(defaultBody,
                                    defaultSkin,
                                    defaultHead,
                                    defaultHairStyle,
                                    defaultHairColor,
                                    defaultItemsMale);
        }
    }

    /// <summary>
    /// Resolved through the service locator on every access rather than cached.
    /// </summary>
    private AvatarClosetModel Closet
    {
        get
        {
            return ServiceLocator.Get.GetService<AvatarClosetModel>();
        }
    }

    /// <summary>
    /// The body lives on the presenter's view, not here. The setter is private, so only the
    /// BodyType setter swaps bodies.
    /// </summary>
    public AvatarBody Body
    {
        get
        {
            return avatarPresenter.AvatarBody;
        }
        private set
        {
            avatarPresenter.AvatarBody = value;
        }
    }

    public bool IsFemale
    {
        get
        {
            return Config.BodyType == AvatarBodyType.Female;
        }
    }

    public AvatarHairType[] ActiveHairTypeOptions
    {
        get
        {
            return IsFemale ? m_hairTypesFemale : m_hairTypesMale;
        }
    }

    public AvatarHeadType[] ActiveHeadOptions
    {
        get
        {
            return IsFemale ? m_headsFemale : m_headsMale;
        }
    }

    public AvatarHairColor[] ActiveHairColorOptions
    {
        get
        {
            return m_hairColors;
        }
    }

    public AvatarSkinTone[] ActiveSkinToneOptions
    {
        get
        {
            return m_skinTones;
        }
    }


    /// <summary>
    /// Checks every configured id against the closet's item data and reports whether any of them
    /// has the given type.
    /// </summary>
    private bool ConfigHasAvailableItemOfType(AvatarItemType type)
    {
        bool hasItemOfType = false;
        foreach (int id in Config.ItemIds)
        {
            IAvatarItemPack itemData = Closet.GetItemData(id);
            if (itemData.ItemType == type)
            {
                hasItemOfType = true;
            }
        }

        return hasItemOfType;
    }


    private bool AssignDefaultItemOfType(AvatarItemType type)
    {
        // A result of -1 means the closet has no preloaded item for that type, and nothing is
        // added.
        int preloadedItemId = Closet.GetPreloadedItemNumberForType(type);
        if (preloadedItemId != -1)
        {
            Config.ItemIds.Add(preloadedItemId);
            return true;
        }

        return false;
    }

    private void Awake()
    {
        if (m_initOnAwake)
            InitAvatar();
    }

    private void OnDestroy()
    {
        // The credit boost marker is created by ApplyConfig and owned by this model, so it is
        // destroyed with it.
        if (m_creditBoostInstance != null)
        {
            GameObject.DestroyObject(m_creditBoostInstance);
            m_creditBoostInstance = null;
        }

        if (equiptItems != null)
        {
            equiptItems.Clear();
            equiptItems = null;
        }

        // An empty keep list unloads every loaded closet item.
        Closet.UnLoadAllItemsBut(new int[0]);
        AvatarItem.ClearRuntimeGeneratedTextures();
    }

    public void InitAvatar()
    {
        if (!m_hasInit)
        {
            ServiceLocator.Get.GetService<AvatarClosetModel>().Reload();
            if (bodyPrefabs == null || bodyPrefabs.Length == 0)
            {
                AssetDownloadModel assetDownloadModel = ServiceLocator.Get.GetService<AssetDownloadModel>();
                bodyPrefabs = new AvatarBody[] { assetDownloadModel.MaleBody, assetDownloadModel.FemaleBody };
            }
            if (equiptItems != null)
            {
                equiptItems.Clear();
                equiptItems = null;
            }
            equiptItems = new Dictionary<AvatarItemType, AvatarItem>();
            availableBodies = new Dictionary<AvatarBodyType, AvatarBody>();
            // Dictionary.Add throws on a repeated type, so each prefab array must hold one entry
            // per type. A throw here leaves m_hasInit false.
            foreach (AvatarBody bodyPrefab in bodyPrefabs)
            {
                availableBodies.Add(bodyPrefab.bodyType, bodyPrefab);
            }
            availableHeads = new Dictionary<AvatarHeadType, AvatarHead>();
            foreach (AvatarHead headPrefab in headPrefabs)
            {
                availableHeads.Add(headPrefab.headType, headPrefab);
            }
            availableHairs = new Dictionary<AvatarHairType, AvatarHair>();
            foreach (AvatarHair hairPrefab in hairPrefabs)
            {
                availableHairs.Add(hairPrefab.hairType, hairPrefab);
            }
            m_hasInit = true;
        }
    }

    public void AddItem(int itemId)
    {
        // Unknown ids are logged and ignored, leaving Config unchanged.
        if (!Closet.ItemPacks.ContainsKey(itemId))
        {
            Debug.LogWarning(string.Format("AvatarModel.AddItem({0}) - Unknown item ID", itemId));
            return;
        }
        AvatarItem item = Closet.ItemPacks[itemId].Item;
        // Removes the id of whatever the last ApplyConfig attached in this item's type, so the new
        // item replaces it rather than stacking with it.
        ClearItemType(item.itemType);
        Config.ItemIds.Add(item.Id);
    }

    public void SetHairColor(AvatarHairColor c)
    {
        // ApplyConfig overrides hair whenever headwear is equipped, so headwear is removed for the
        // hair change to show.
        ClearItemType(AvatarItemType.Headwear);
        Config.HairColor = c;
    }

    public void SetHairType(AvatarHairType h)
    {
        ClearItemType(AvatarItemType.Headwear);
        Config.HairType = h;
    }

    public void ClearItemType(AvatarItemType itemType)
    {
        // Types not attached by the last ApplyConfig are left alone, even if ItemIds holds an id
        // of that type added since.
        if (!equiptItems.ContainsKey(itemType))
        {
            return;
        }
        AvatarItem itemData = equiptItems[itemType];
        Config.ItemIds.Remove(itemData.Id);
    }

    public void ApplyConfig(bool allowNaked)
    {
        // Remembered because BodyType may swap in a different body object, whose own scale would
        // otherwise replace the current one.
        Vector3? scale = null;
        if (Body != null)
        {
            scale = new Vector3?(Body.transform.localScale);
        }
        if (!Closet.IsLoaded)
        {
            Debug.LogWarning("AvatarModel.ApplyConfig - Closet not loaded. Will apply after load success.");
            Debug.LogWarning("ACK ACK ACK! Stupid code does not guarantee avatarmodel will unbind closetmodel");
            // OnClosetLoaded unhooks itself and calls ApplyConfig(false), so a deferred apply
            // always dresses the avatar, whatever allowNaked was.
            Closet.LoadSucceeded += OnClosetLoaded;
            Closet.Reload();
        }
        else
        {
            InitAvatar();

            if (equiptItems != null)
            {
                equiptItems.Clear();
                equiptItems = null;
            }
            equiptItems = new Dictionary<AvatarItemType, AvatarItem>();
            // Textures generated for earlier items are cleared before the new items are attached.
            AvatarItem.ClearRuntimeGeneratedTextures();
            // Order matters here. The body comes first because the head, hair, colour and skin
            // setters all act on the current body, and colour comes after hair because it is
            // applied only when a hair object exists.
            BodyType = Config.BodyType;
            HeadType = Config.HeadType;
            HairType = Config.HairType;
            HairColor = Config.HairColor;
            SkinTone = Config.SkinTone;
            if (!allowNaked)
            {
                // Adds any missing top or bottom ids to Config before the item loop, so they are
                // attached in this same pass.
                ForceDecency();
            }
            // Ids the closet does not know, and packs with no item, are skipped. A later item of
            // the same type overwrites the equiptItems entry.
            foreach (int itemId in Config.ItemIds)
            {
                if (Closet.ItemPacks.ContainsKey(itemId))
                {
                    AvatarItem item = Closet.ItemPacks[itemId].Item;
                    if (item != null)
                    {
                        // Headwear decides the hair. Male bodies go bald; female bodies lose their
                        // hair only when the item asks for it, and otherwise switch to FemaleLong.
                        if (item.itemType == AvatarItemType.Headwear)
                        {
                            if (Config.BodyType == AvatarBodyType.Male)
                            {
                                HairType = AvatarHairType.MaleBald;
                            }
                            else if (item.removeFemaleHair)
                            {
                                Debug.Log("[" + Time.time + "] - Female bald forced");
                                Body.ClearHair();
                            }
                            else
                            {
                                HairType = AvatarHairType.FemaleLong;
                            }
                        }
                        item.InstantiateAndAttach(Body);
                        equiptItems[item.itemType] = item;
                    }
                }
            }
            if (scale.HasValue)
            {
                Body.transform.localScale = scale.Value;
            }
            // Rotate is relative, so these angles are added to the body's current orientation.
            if (rotation != Vector3.zero)
            {
                Body.transform.Rotate(rotation);
            }
            if (ConfigApplied != null)
            {
                ConfigApplied(this, EventArgs.Empty);
            }
        }

        // This block runs on both paths, including when the closet is not yet loaded.
        if (m_creditBoostPrefab != null)
        {
            int creditBoost = ServiceLocator.Get.GetService<CreditBoostModel>().CreditBoost;

            // A boost of zero or less leaves any existing marker as it is.
            if (creditBoost > 0)
            {
                if (m_creditBoostInstance == null)
                {
                    Quaternion rot = Quaternion.identity;
                    rot.x = m_creditBoostRotation.x;
                    rot.y = m_creditBoostRotation.y;
                    rot.z = m_creditBoostRotation.z;
                    m_creditBoostInstance = (GameObject)Instantiate(m_creditBoostPrefab, m_creditBoostPosition, rot);
                    m_creditBoostInstance.transform.localScale = m_creditBoostScale;
                }

                // Inactive renderers are included, because earlier calls may have hidden some of
                // them.
                MeshRenderer[] stars = m_creditBoostInstance.GetComponentsInChildren<MeshRenderer>(true);

                int i = 0;
                // Shows the first creditBoost renderers and hides the rest. Example: a boost of 2
                // with five renderers turns two on and hides three.
                foreach (MeshRenderer star in stars)
                {
                    if (i < creditBoost)
                    {
                        star.gameObject.active  = true;
                    }
                    else
                    {
                        star.gameObject.active  = false;
                    }

                    ++i;
                }
            }
        }
    }

    /// <summary>
    /// Returns true whenever a top or bottom was missing, even if the closet had no preloaded item
    /// to add.
    /// </summary>
    private bool ForceDecency()
    {
        bool didHaveToDress = false;
        if (!ConfigHasAvailableItemOfType(AvatarItemType.Bottom))
        {
            AssignDefaultItemOfType(AvatarItemType.Bottom);
            didHaveToDress = true;
        }
        if (!ConfigHasAvailableItemOfType(AvatarItemType.Top))
        {
            AssignDefaultItemOfType(AvatarItemType.Top);
            didHaveToDress = true;
        }
        return didHaveToDress;
    }

    private void OnClosetLoaded(object sender, EventArgs args)
    {
        // Unhooks first, so a later closet load does not apply the config again.
        Closet.LoadSucceeded -= OnClosetLoaded;
        ApplyConfig(false);
    }

    /// <summary>
    /// Ids the closet does not know are skipped. Example: items with TotalScore bonuses of 0.1 and
    /// 0.05 give 0.15, and an item with another bonus type adds nothing.
    /// </summary>
    private float GetItemBonuses(ItemBonusType bonusType)
    {
        float totalBonus = 0f;
        foreach (int itemId in Config.ItemIds)
        {
            if (Closet.ItemPacks.ContainsKey(itemId))
            {
                IAvatarItemPack avatarItemPack = Closet.ItemPacks[itemId];
                if (avatarItemPack.BonusType == bonusType)
                {
                    totalBonus += avatarItemPack.Bonus;
                }
            }
        }
        return totalBonus;
    }

    public void SaveConfiguration()
    {
        // Dressing may add ids, so the config is reapplied to keep the shown avatar matching what
        // is saved. allowNaked is true because the avatar is already dressed.
        if (ForceDecency())
        {
            ApplyConfig(true);
        }
        Debug.Log(string.Format("AvatarModel.SaveConfiguration - start", new object[0]));
        string json = JsonUtil.ToJsonObj(Config);
        // The same key as AvatarConfigPlayerPrefsKey, and the key LoadConfiguration reads.
        PlayerPrefs.SetString("AvatarConfig", json);
        Debug.Log(string.Format("AvatarModel.SaveConfiguration - '{0}'", json));
    }

    public virtual void LoadConfiguration()
    {
        InitAvatar();
        // With no saved entry, passing null selects the default config.
        if (PlayerPrefs.HasKey("AvatarConfig"))
        {
            LoadConfiguration(PlayerPrefs.GetString("AvatarConfig"));
            return;
        }
        LoadConfiguration(null);
    }

    public void LoadConfiguration(string json)
    {
        InitAvatar();
        Debug.Log(string.Format("AvatarModel.LoadConfiguration('{0}')", json));
        // The default survives only when json is null. A non-null string yields a fresh parse in
        // which unlisted properties keep their enum defaults, and an empty string gives an empty
        // item list.
        Config = DefaultConfig;
        if (json != null)
        {
            Config = GetSavedConfig(json);
        }
        ApplyConfig(false);
    }

    /// <summary>
    /// Reads tokens in one flat pass and acts only on known property names, reading the value right
    /// after each one. Enum values are cast from their integer form. Other properties are passed
    /// over token by token.
    /// </summary>
    public static AvatarConfig GetSavedConfig(string json)
    {
        AvatarConfig avatarConfig = new AvatarConfig();

        if (!string.IsNullOrEmpty(json))
        {
            JsonReader reader = new JsonReader(json);
            while (reader.Read())
            {
                if (reader.Token == JsonToken.PropertyName)
                {
                    switch (reader.Value as string)
                    {
                        case BODY_TYPE_TOKEN:
                            reader.Read();
                            avatarConfig.BodyType = (AvatarBodyType)((int)reader.Value);
                            break;
                        case SKIN_TONE_TOKEN:
                            reader.Read();
                            avatarConfig.SkinTone = (AvatarSkinTone)((int)reader.Value);
                            break;
                        case HEAD_TYPE_TOKEN:
                            reader.Read();
                            avatarConfig.HeadType = (AvatarHeadType)((int)reader.Value);
                            break;
                        case HAIR_TYPE_TOKEN:
                            reader.Read();
                            avatarConfig.HairType = (AvatarHairType)((int)reader.Value);
                            break;
                        case HAIR_COLOR_TOKEN:
                            reader.Read();
                            avatarConfig.HairColor = (AvatarHairColor)((int)reader.Value);
                            break;
                        case ITEM_IDS_TOKEN:
                            reader.Read();
                            if (reader.Token == JsonToken.ArrayStart)
                            {
                                avatarConfig.ItemIds.Clear();
                                // Reads up to the closing bracket and keeps only integer tokens.
                                // Example: [201, 301] yields 201 and 301.
                                while (reader.Token != JsonToken.ArrayEnd)
                                {
                                    reader.Read();
                                    if (reader.Token == JsonToken.Int)
                                    {
                                        int id = (int)reader.Value;
                                        avatarConfig.ItemIds.Add(id);
                                    }
                                }
								
                                // make sure the default items are present, just in case the saved config lacks them
                                if(avatarConfig.ItemIds.Count==0)
                                {
                                    // BodyType is already set here only if it came earlier in the
                                    // JSON, as WriteJson writes it; otherwise the male defaults
                                    // are chosen.
                                    if(avatarConfig.BodyType == AvatarBodyType.Female)
                                    {
                                        avatarConfig.ItemIds = new System.Collections.Generic.List<int>(AvatarModel.defaultItemsFemale);
                                    }
                                    else
                                    {
                                        avatarConfig.ItemIds = new System.Collections.Generic.List<int>(AvatarModel.defaultItemsMale);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        return avatarConfig;
    }

    /// <summary>
    /// Changes Config only, so an ApplyConfig is needed to show the new body. Each default item
    /// replaces whatever the last apply attached in its type. The head becomes FemaleC or
    /// defaultHead, accessory, headwear and eyewear are removed, and hair resets to
    /// defaultHairStyle, which the hair setter then maps into the body's allowed styles.
    /// </summary>
    public void SetBodyType(AvatarBodyType type)
    {
        Debug.Log("[" + Time.time + "] - SetBodyType");
        Config.BodyType = type;
        if (type == AvatarBodyType.Female)
        {
            for (int i = 0; i < defaultItemsFemale.Length; i++)
            {
                AddItem(defaultItemsFemale[i]);

                Config.HeadType = AvatarHeadType.FemaleC;
            }
        }
        else
        {
            for (int i = 0; i < defaultItemsMale.Length; i++)
            {
                AddItem(defaultItemsMale[i]);

                Config.HeadType = defaultHead;
            }
        }
        ClearItemType(AvatarItemType.Accessory);
        ClearItemType(AvatarItemType.Headwear);
        ClearItemType(AvatarItemType.Eyewear);
        Config.HairType = defaultHairStyle;
    }
	
	/// <summary>
	/// The credit boost marker prefab, plus the position, rotation vector and scale it is spawned
	/// with. Leaving the prefab unset turns the marker off.
	/// </summary>
	public GameObject m_creditBoostPrefab;
	public Vector3 m_creditBoostPosition;
	public Vector3 m_creditBoostRotation;
	public Vector3 m_creditBoostScale;
	private GameObject m_creditBoostInstance = null;
	
}
