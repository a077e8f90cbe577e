/// <summary>
/// One list row: the items for its slots and the avatar they apply to.
/// </summary>
public class StoreItemsCellModel : Model
{
  #region interface

  public ClosetItem[] Items { get; set; }
  
  public AvatarModel Avatar { get; set; }
  
  #endregion
}
