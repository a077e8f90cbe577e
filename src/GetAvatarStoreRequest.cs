/*
 * Builds the store listing request whose XML reply becomes a list of avatar item packs. The list
 * mapper reads the "avatar_packs" element and hands each "pack" element to
 * AvatarItemPackXmlObjectMapper, which creates a fresh AvatarItemPack through NewPackFunc. As each
 * child element closes, its text is parsed into the matching property by element name. When the
 * pack closes, a missing bonus type is filled in before the base mapper takes over.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetAvatarStoreRequest : TWMonoXmlObjectServiceRequest<List<IAvatarItemPack>> 
{
    public GetAvatarStoreRequest(ServiceRequestContent req)
        : base(req)
    {
        // NewPackFunc is called once per pack element, so each pack gets its own object.
        AvatarItemPackXmlObjectMapper elementMapper = new AvatarItemPackXmlObjectMapper("pack", NewPackFunc);
        SetMapper(new GenericMonoXmlListMapper<IAvatarItemPack>("avatar_packs", elementMapper));
    }

    private IAvatarItemPack NewPackFunc()
    {
        return new AvatarItemPack();
    }

    internal class AvatarItemPackXmlObjectMapper : GenericMonoXmlObjectMapper<IAvatarItemPack>
    {
        public AvatarItemPackXmlObjectMapper(string elemName, NewMappedObjectDelegate newItemDel)
            : base(elemName, newItemDel)
        {
        }

        /// <summary>
        /// Element names not matched below are ignored, leaving that property at its default.
        /// </summary>
        protected override void DoSelfOnEndElement(string name)
        {
            AvatarItemPack pack = CurMappedObject as AvatarItemPack;
            if (name == "id")
            {
                pack.Id = TWUtils.ParseInt(GetElementContent());
            }
            else if (name == "name")
            {
                pack.Name = GetElementContent();
            }
            else if (name == "price")
            {
                pack.Price = TWUtils.ParseInt(GetElementContent());
            }
            else if (name == "bonus")
            {
                pack.Bonus = TWUtils.ParseFloat(GetElementContent());
            }
            else if (name == "owned")
            {
                pack.Owned = TWUtils.ParseBool(GetElementContent());
            }
            else if (name == "item_type")
            {
                // The -1 fallback sends missing or unparseable text to the default case of
                // SetItemType, which logs a warning and leaves ItemType unchanged.
                SetItemType(TWUtils.ParseInt(GetElementContent(), -1), pack);
            }
            else if (name == "gender")
            {
                // With -1 on bad input, SetGender sets both Male and Female to false.
                SetGender(TWUtils.ParseInt(GetElementContent(), -1), pack);
            }
            else if (name == "currency_type")
            {
                // The integer is cast straight to the enum, so values outside its named members
                // are kept as they are.
                pack.CurrencyType = (ItemPurchaseCurrency)TWUtils.ParseInt(GetElementContent());
            }
            else if (name == "bonus_type")
            {
                pack.BonusType = (ItemBonusType)TWUtils.ParseInt(GetElementContent());
            }
            else if (name == "thumbnail_url")
            {
                pack.ThumbnailDownloadUrl = GetElementContent();
            }
            else if (name == "bundle_url_ios")
            {
                pack.BundleDownloadUrlIOS = GetElementContent();
            }
            else if (name == "bundle_url_android")
            {
                pack.BundleDownloadUrlAndroid = GetElementContent();
            }
        }

        protected override void OnEndObjectElement()
        {
            //Adjust for old AvatarPacks that have bonus but no bonus type
            AvatarItemPack pack = CurMappedObject as AvatarItemPack;
            // Example: bonus 0.5 with bonus_type absent or 0 becomes TotalScore, while bonus 0
            // leaves BonusType as read. This runs before the base call so the object is corrected
            // first.
            if (pack != null && pack.Bonus > 0 && (int)pack.BonusType == 0)
                pack.BonusType = ItemBonusType.TotalScore;

            base.OnEndObjectElement();
        }

        /// <summary>
        /// Gender 0 sets Male only, 1 sets Female only, 2 sets both, and any other value clears
        /// both.
        /// </summary>
        private void SetGender(int gender, AvatarItemPack pack) 
        {
            //Gender 2 is "Any"
            pack.Male = gender == 0 || gender == 2;
            pack.Female = gender == 1 || gender == 2;    
        }

        private void SetItemType(int itemType, AvatarItemPack pack)
        {
            switch (itemType)
            {
                case 0: //Accessory
                    pack.ItemType = AvatarItemType.Accessory;
                    break;
                case 1: //Bottoms
                    pack.ItemType = AvatarItemType.Bottom;
                    break;
                case 2: //Footwear
                    pack.ItemType = AvatarItemType.Footwear;
                    break;
                case 3: //Headwear
                    pack.ItemType = AvatarItemType.Headwear;
                    break;
                case 4: //Prop
                    pack.ItemType = AvatarItemType.Prop;
                    break;
                case 5: //Top
                    pack.ItemType = AvatarItemType.Top;
                    break;
                case 6: //Eyewear
                    pack.ItemType = AvatarItemType.Eyewear;
                    break;
                default:
                    Debug.LogWarning("[" + Time.time + "] " + GetType() + "::SetItemType unknown type id: " + itemType);
                    break;
            }
        }
    }
}
