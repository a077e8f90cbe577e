/// <summary>
/// A multiplier pop-up effect. Setting Value picks the sprite cell for that multiplier, and while
/// the effect runs its material's alpha falls linearly from the color it had at start.
/// </summary>
public class NewMultiplierEffect : Effect
{
    private MultiplierValue _value;
    private SpriteMap spriteMap;
    private UnityEngine.Color baseColor;

    public MultiplierValue Value
    {
        get { return _value; }
        set
        {
            _value = value;

            // Values without a case leave the current sprite unchanged.
            switch (Value)
            {
            case MultiplierValue.None:
                spriteMap.SetSprite(2, 2);
                break;
            case MultiplierValue.X2:
                spriteMap.SetSprite(0, 2);
                break;
            case MultiplierValue.X4:
                spriteMap.SetSprite(0, 1);
                break;
            case MultiplierValue.X6:
                spriteMap.SetSprite(0, 0);
                break;
            case MultiplierValue.X8:
                spriteMap.SetSprite(1, 2);
                break;
            case MultiplierValue.X12:
                spriteMap.SetSprite(1, 1);
                break;
            }
        }
    }

    void Awake()
    {
        spriteMap = GetComponent<SpriteMap>();
    }

    protected override void StartEffect()
    {
        // The base color is captured once so each frame subtracts from the original rather than
        // compounding.
        baseColor = renderer.material.color;
    }

    protected override void UpdateEffect(float time)
    {
        // norm is elapsed time as a fraction of duration. For example, time 0.5 of duration 2
        // lowers alpha by 0.25.
        var norm = time/duration;
        renderer.material.color = baseColor - new UnityEngine.Color(0, 0, 0, norm);
    }
}
