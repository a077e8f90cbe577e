/// <summary>
/// Avatar item slots, valued from Headwear 0 to Eyewear 6.
/// </summary>
public enum AvatarItemType
{
	Headwear	= 0,
	Top 		= 1,
	Bottom		= 2,
	Footwear	= 3,
	Accessory	= 4,
	Prop		= 5,
    Eyewear     = 6
}
