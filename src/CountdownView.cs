/*
 * Shows a whole-number countdown. Setting Count rounds up, so 2.3 shows 3, and hides the text at
 * zero or below. Awake hides the text and makes the crowd sound loop.
 */
using UnityEngine;

public class CountdownView : MonoBehaviour, IView
{
    public OutlinedText countdownText;
    public AudioSource crowdSound;

    private int _count;
        
    public float Count
    {
        get { return _count; }
        set
        {
            _count = Mathf.CeilToInt(value);
            countdownText.gameObject.SetActiveRecursively(_count > 0);

            if (_count > 0)
            {
                countdownText.Text = string.Format("{0}", _count);
            }
        }
    }

    public AudioSource CrowdAudio
    {
        get { return crowdSound; }
    }

    void Awake()
    {
        countdownText.gameObject.SetActiveRecursively(false);
        crowdSound.loop = true;
    }
}
