/// <summary>
/// Pools the floating move feedback texts.
/// </summary>
public class DLMoveFeedbackTextFactory : GenericObjectPoolComponent<DLMoveFeedbackText> {
	protected override void InitInstance(System.Object o) {
		(o as SpriteText).Start();
	}
}
