using UnityEngine;

public class ScrollTextAnimation : MonoBehaviour 
{
	public float m_yVelocity = 0.5f; //the velocity in how fast we go across the Y self.
	public float m_yPadding = 1f;
	public LLLabelPlacement m_text;
	public float m_EndPoint = -1f;

	private bool m_scroll = false; 	//if true, scroll, else don't 
	private float m_yStartPos;
	private Transform m_transform;

	private float LoopY
	{
		get
		{
			// Start height plus padding plus text height; with start 0, padding 1 and height 3
			// this is 4.
			return m_yStartPos + m_yPadding + TextHeight;	
		}
	}

	private float TextHeight
	{
		get
		{
			return Mathf.Abs(Text.UnclippedTopLeft.y - Text.UnclippedBottomRight.y);
		}
	}

	private SpriteText Text
	{
		get
		{
			return m_text.ManagedObject;
		}
	}

	private void Start()
	{
		m_transform = transform;
		// Local start height, captured once; every reset returns here.
		m_yStartPos = m_transform.localPosition.y;
	}

	public void Scroll(bool tf)
	{
		m_scroll = tf;
	}

	private void Update() 
	{
		if (m_scroll == true)
		{
			m_transform.Translate(0, m_yVelocity * Time.deltaTime, 0);
			// Once the text rises past LoopY it snaps back to its start height, so it loops
			// without stopping.
			if(m_transform.localPosition.y > LoopY)
			{
				Vector3 temp = m_transform.localPosition;
				temp.y = m_yStartPos;
				m_transform.localPosition = temp;
			}
		}
	}
}
