/// <summary>
/// Displays an audience level as a sprite: setting Level selects sprite (0, level value), and Awake
/// applies startLevel.
/// </summary>
public class AudienceView : SpriteMap, IView 
{
    private AudienceLevel _level;
    
    public AudienceLevel startLevel;
    
    public AudienceLevel Level
    {
        get { return _level; }
        set
        {
            _level = value;
            SetSprite(0, (int)Level);
        }
    }

    void Awake()
    {
        Level = startLevel;
    }
}
