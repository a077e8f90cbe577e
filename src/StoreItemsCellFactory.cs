/// <summary>
/// Cell factory that sets each new cell's background button size to the serialized width and
/// height, 1.6 by 1.6 by default.
/// </summary>
public class StoreItemsCellFactory : GenericCellViewFactory<StoreItemsCellView>
{
  # region Serialized
  
  public float m_overrideBkgWidth = 1.6f;
  public float m_overrideBkgHeight = 1.6f;
  
  # endregion

  protected override void InitInstance(object o)
  {
    base.InitInstance(o);
    StoreItemsCellView view = o as StoreItemsCellView;
    view.CellViewBkg.Button.SetSize(m_overrideBkgWidth, m_overrideBkgHeight);
  }
}
