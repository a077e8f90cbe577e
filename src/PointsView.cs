using UnityEngine;

/// <summary>
/// Points view, simple text mesh for displaying the points
/// </summary>
public class PointsView : MonoBehaviour, IView
{
    private int _score;
    /// <summary>
    /// Gets or sets the score.
    /// </summary>
    /// <value>
    /// The score.
    /// </value>
    public int Score
    {
        get
        {
            return _score;
        }

        set
        {
            // set the score
            _score = value;

            // update the texmesh
            this.textMesh.text = string.Format("SCORE {0,6}", this.Score);
        }

    }

    private TextMesh textMesh;

    private void Awake()
    {
        // search for a texmesh
        this.textMesh = this.GetComponent<TextMesh>();

        // start off at 0
        this.Score = 0;
    }
}
