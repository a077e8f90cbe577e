/*
 * Holds the placements of the handle selection screen's widgets and exposes each placement's
 * managed UI object to the presenter. Release deletes every placement after the base release. The
 * background placement is optional and is null-checked both when read and when deleted; the other
 * placements are used without a check.
 */
using UnityEngine;

public class HandleSelectionView : SongMgmtScreenViewBase
{
	public LLLabelPlacement	m_descriptionLabel;
	public LLButtonPlacement[]	m_suggestedHandleButtons;
	public LLTextFieldPlacement m_customHandleTextField;
	public LLButtonPlacement m_saveButton;
	public LLLabelPlacement m_checkingLabel;
	public LLSpritePlacement m_checkingCircle;
	public LLSpritePlacement m_bkg;
	
	/// <summary>
	/// Reused array of managed buttons. It is rebuilt when missing or when the length of the
	/// placement array changes.
	/// </summary>
	private UIButton[] m_sugHandleButtons;
	
	
	public HandleSelectionView()
	{
	}
	
	public PackedSprite Bkg
	{
		get 
		{
			if (m_bkg == null)
			{
				return null;
			}
			else
			{
				return m_bkg.ManagedObject;
			}
		}
	}
	
	public SpriteText DescriptionLabel
	{
		get
		{
			return m_descriptionLabel.ManagedObject;	
		}
	}
	
	public PackedSprite CheckingCircle
	{
		get 
		{
			return m_checkingCircle.ManagedObject;
		}
	}
	
	public SpriteText CheckingLabel
	{
		get
		{
			return m_checkingLabel.ManagedObject;
		}
	}
	
	public UIButton SaveButton
	{
		get 
		{
			return m_saveButton.ManagedObject;
		}
	}
	
	public UIButton[] SuggestedHandleButtons
	{
		get 
		{
			// Every entry is refreshed from its placement on each read, so callers get current
			// managed objects. The same array instance is returned across reads.
			if (m_sugHandleButtons == null || m_sugHandleButtons.Length != m_suggestedHandleButtons.Length)
			{
				m_sugHandleButtons = new UIButton[m_suggestedHandleButtons.Length];	
			}
			for (int i = 0; i < m_suggestedHandleButtons.Length; ++i)
			{
				m_sugHandleButtons[i] = m_suggestedHandleButtons[i].ManagedObject;
			}
			
			return m_sugHandleButtons;
		}
	}
	
	public UITextField CustomHandleTextField
	{
		get 
		{
			return m_customHandleTextField.ManagedObject;
		}
	}

	public override void Release()
	{
		base.Release();
		
		m_descriptionLabel.Delete();
		foreach (LLButtonPlacement b in m_suggestedHandleButtons)
		{
			b.Delete();
		}
		m_customHandleTextField.Delete();
		m_saveButton.Delete();
		m_checkingLabel.Delete();
		m_checkingCircle.Delete();
		if (m_bkg != null)
		{
			m_bkg.Delete();
		}
	}
}
