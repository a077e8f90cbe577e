/// <summary>
/// Screen view for avatar customization that adds nothing to its base.
/// </summary>
public class DLAvatarCustomizationView : SongMgmtScreenViewBase {
}
