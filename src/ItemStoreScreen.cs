/// <summary>
/// The one Place instance, named "itemstore", that ItemStorePresenter returns as its Place.
/// </summary>
public class ItemStoreScreen : Place
{
  // constructors
  protected ItemStoreScreen():base("itemstore")
  {
  }

  // static constant definitions
  public static readonly ItemStoreScreen PLACE = new ItemStoreScreen();  
}
