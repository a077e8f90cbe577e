/// <summary>
/// Empty view type used by LL2GamePlayScenePresenter.
/// </summary>
public class LL2GamePlaySceneView : MBView
{
}
