using System;
using UnityEngine;

/// <summary>
/// Streak view, simple text mesh for displaying the score multiplier streak
/// </summary>
public class StreakView : MonoBehaviour, IView
{
    /// <summary>
    /// Multiple of streak to break out even-more-special FX for.
    /// </summary>
    public int newStreakMultiple;

	public NewStreakEffect newStreakEffectPrefab;
	
    private int _count;
    /// <summary>
    /// Gets or sets the count.
    /// </summary>
    /// <value>
    /// The count.
    /// </value>
    public int Count
    {
        get
        {
            return this._count;
        }

        set
        {
            // only act if the value changed
            if (this._count != value)
            {
                this._count = value;

                // update the texmesh
                this.textMesh.text = string.Format("STREAK {0,3}", this.Count);
				
				// on the batch start
                if (Count > 0 && Count % newStreakMultiple == 0)
                {
                    // make a new multiple effect
					NewStreakEffect clone = (NewStreakEffect)Instantiate(newStreakEffectPrefab);
					clone.Count = Count;
                }
            }
        }


    }

    private TextMesh textMesh;

    private void Awake()
    {
        // search for a texmesh
        this.textMesh = this.GetComponent<TextMesh>();

        // start off at 0
        this.Count = 0;
    }
}
