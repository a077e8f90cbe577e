/*
 * Holds one avatar's appearance choices (body, skin, head, hair style, hair colour) and a list of
 * equipped item ids. It writes them as a JSON object whose property names are the ones
 * AvatarModel.GetSavedConfig reads back. BodyType is written before ItemIds, and the reader
 * depends on that order when it fills an empty item list with body-specific defaults.
 */
using LitJson;
using System.Collections.Generic;

public class AvatarConfig : JsonWriteable {
	public AvatarConfig() {
		ItemIds = new List<int>();
	}

    public AvatarConfig(AvatarBodyType bodyType, AvatarSkinTone skinTone, AvatarHeadType headType, AvatarHairType hairType, AvatarHairColor hairColor, int[] itemIds) {
        BodyType = bodyType;
        SkinTone = skinTone;
        HeadType = headType;
        HairType = hairType;
        HairColor = hairColor;
        // The array is copied into a new list, so later edits to ItemIds leave the caller's array
        // unchanged.
        ItemIds = new List<int>(itemIds);
    }
    
    public AvatarBodyType BodyType { get; set; }
	
    public AvatarSkinTone SkinTone { get; set; }

	public AvatarHeadType HeadType { get; set; }
	
	public AvatarHairType HairType { get; set; }
	
	public AvatarHairColor HairColor { get; set; }

	public List<int> ItemIds { get; set; }

    public void WriteJson(JsonWriter w) {
        w.WriteObjectStart();
        JsonUtil.WriteProp("BodyType", BodyType, w);
        JsonUtil.WriteProp("SkinTone", SkinTone, w);
        JsonUtil.WriteProp("HeadType", HeadType, w);
        JsonUtil.WriteProp("HairType", HairType, w);
        JsonUtil.WriteProp("HairColor", HairColor, w);
        w.WritePropertyName("ItemIds");
        w.WriteArrayStart();
        if (ItemIds.Count > 0)
        {
            foreach (int id in ItemIds)
            {
                w.Write(id);
            }
        }
        w.WriteArrayEnd();
        w.WriteObjectEnd();
    }

	public override string ToString() {
		return string.Format ("[AvatarConfig: BodyType={0}, SkinType={1}, HeadType={2}, HairType={3}, HairColor={4}, ItemIds={5}]", BodyType, SkinTone, HeadType, HairType, HairColor, ItemIds);
	}
}
