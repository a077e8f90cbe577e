using UnityEngine;

/// <summary>
/// Multiplier view, handles toggling/rendering multipliers
/// </summary>
public class MultiplierView : SpriteMap, IView
{
    public NewMultiplierEffect newMultiplierEffectPrefab;
	
	
	
	/// <summary>
	/// Starts at X12 rather than None so that Start's assignment of None counts as a change and
	/// hides the renderer.
	/// </summary>
	private MultiplierValue _value = MultiplierValue.X12;
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public MultiplierValue Value
    {
        get
        {
            return _value;
        }

        set
        {
            // only act if the value actually changed
            if (_value != value)
            {
                _value = value;

                // hide the multiplier if we're at 0 multiplier
                this.renderer.enabled = (this.Value != MultiplierValue.None);

				if(Value != MultiplierValue.None)
				{
					// A new effect is spawned on every change to a non-None value, whether the
					// multiplier rose or fell.
					NewMultiplierEffect effect = (NewMultiplierEffect)Instantiate(newMultiplierEffectPrefab);
					effect.Value = Value;

					// pick the sprite for the current multiplier
					switch (this.Value)
					{
						// Never reached, since this switch only runs when the value is not None;
						// the renderer is hidden instead.
						case MultiplierValue.None:
							SetSprite(2, 2);
							break;
						case MultiplierValue.X2:
							SetSprite(0, 2);
							break;
						case MultiplierValue.X4:
							SetSprite(0, 1);
							break;
						case MultiplierValue.X6:
							SetSprite(0, 0);
							break;
						case MultiplierValue.X8:
							SetSprite(1, 2);
							break;
						case MultiplierValue.X12:
							SetSprite(1, 1);
							break;
					}
				}
            }
        }
    }

    private void Start()
    {
       this.Value = MultiplierValue.None;
    }
}
