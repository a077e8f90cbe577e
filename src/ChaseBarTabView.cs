/*
 * A chase-bar tab that shows a name, stars and a score counting toward a target. SetScore sets the
 * target and can jump straight to it. Each frame, Update raises the shown score by countSpeed per
 * second, rounded up, and clamps it to 0..target.
 */
using UnityEngine;

public enum ChaseBarTabOrientation
{
    Outside,
    Inside
}

public class ChaseBarTabView : MonoBehaviour, IView
{
    public ChaseBarTabOrientation orientation;
    public MeshRenderer tabMesh;
    public OutlinedText nameText;
    public OutlinedText scoreText;
    public StarsView starsView;
    public int countSpeed;
    
    private int targetScore;
    private int displayScore;

    public string Name
    {
        get { return nameText.Text; }
        set { nameText.Text = value; }
    }

    void Update()
    {
        displayScore += Mathf.CeilToInt(countSpeed*Time.deltaTime);        
        // The clamp also drops the shown score at once when the target falls below it.
        displayScore = Mathf.Clamp(displayScore, 0, targetScore);
        scoreText.Text = string.Format("{0,0}", displayScore);
    }

    public float GetTabHeight()
    {
        return tabMesh.bounds.size.y;
    }

    public void SetScore(int score, bool count)
    {
        targetScore = score;

        if (!count)
        {
            displayScore = targetScore;
        }
    }

    public void SetStars(int stars)
    {
        starsView.Count = stars;
    }
}
