/// <summary>
/// Prefab placement specialised to manage an OfferPanelView, used for the two offer panels of
/// EarnFreeGoldNotesView.
/// </summary>
public class OfferPanelPlacement : PrefabGenericObjectPlacement<OfferPanelView>
{
}
