/*
 * A streak pop-up showing "N Lyric Streak!" in the configured color. While the effect runs, it
 * subtracts the elapsed fraction of duration from the alpha it had at start.
 */
using UnityEngine;

public class NewStreakEffect : Effect
{
    public Color color;
    
    private int _count;
    private TextMesh textMesh;
    private MeshRenderer meshRenderer;
    private Color baseColor;
    
    public int Count
    {
        get { return _count; }
        set
        {
            _count = value;
            textMesh.text = string.Format("{0} Lyric Streak!", Count);
        }
    }
    
    public Color Color
    {
        get { return meshRenderer.material.color; }
        set { meshRenderer.material.color = value; }
    }

    void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        textMesh = GetComponent<TextMesh>();

        // Applied in Awake so the inspector color is on the material before StartEffect records it
        // as the base for the fade.
        Color = color;
    }

    protected override void StartEffect()
    {
        baseColor = meshRenderer.material.color;
    }

    protected override void UpdateEffect(float time)
    {
        var norm = time/duration;
        meshRenderer.material.color = baseColor - new Color(0, 0, 0, norm);
    }
}
