/// <summary>
/// A label whose character size shrinks so that its text fits within MaxWidthSingleLine (no limit
/// when 0); SetCharacterSize sets the size it has when the text fits.
/// </summary>
public class DynamicFontSizeSpriteText : SpriteText
{
	public float m_maxWidthSingleLine;

	private float m_fullCharacterSize;

	public float MaxWidthSingleLine
	{
		get { return m_maxWidthSingleLine; }
		set
		{
			m_maxWidthSingleLine = value;
			FitWidth();
		}
	}

	public override string Text
	{
		get { return base.Text; }
		set
		{
			base.Text = value;
			FitWidth();
		}
	}

	public override void SetCharacterSize(float size)
	{
		m_fullCharacterSize = size;
		FitWidth();
	}

	private void FitWidth()
	{
		if (m_fullCharacterSize == 0)
		{
			m_fullCharacterSize = characterSize;
		}
		base.SetCharacterSize(m_fullCharacterSize);
		float width = UnclippedBottomRight.x - UnclippedTopLeft.x;
		if (m_maxWidthSingleLine > 0 && width > m_maxWidthSingleLine)
		{
			base.SetCharacterSize(m_fullCharacterSize * m_maxWidthSingleLine / width);
		}
	}
}
