/// <summary>
/// Holds the five button placements assigned in the scene and exposes the UIButton each one
/// manages. Presenters read and wire buttons through these properties. Each getter reads
/// ManagedObject on every access instead of caching it.
/// </summary>
public class CareerView : SongMgmtScreenViewBase {
    public LLButtonPlacement m_singlePlayerButton;
    public LLButtonPlacement m_storeButton;
    public LLButtonPlacement m_dressingRoomButton;
    public LLButtonPlacement m_highScoresButton;
    public LLButtonPlacement m_avatarButton;

    public UIButton SinglePlayerButton {
        get {
            return m_singlePlayerButton.ManagedObject;
        }
    }
    public UIButton DressingRoomButton {
        get {
            return m_dressingRoomButton.ManagedObject;
        }
    }
    public UIButton StoreButton {
        get {
            return m_storeButton.ManagedObject;
        }
    }
    public UIButton HighScoresButton {
        get {
            return m_highScoresButton.ManagedObject;
        }
    }
    public UIButton AvatarButton {
        get {
            return m_avatarButton.ManagedObject;
        }
    }
}
