/*
 * Exposes the parts of a modal alert popup through the read-only properties of
 * ModalAlertPopupView. Each part sits in a public field, which Unity serializes so that a scene or
 * prefab can fill it in. Nothing here changes any of them.
 */
using UnityEngine;

/// <summary>
/// View of a modal alert popup: header and message labels, confirm and cancel buttons, and any
/// additional buttons.
/// </summary>
public class MBModalAlertPopupView : MBView, ModalAlertPopupView
{
	public UIButton[] m_additionalButtons;
	public float m_windowWidth;
	public float m_windowHeight;
	public UIButton m_confirmButton;
	public UIButton m_cancelButton;
	public SpriteText m_headerLabel;
	public SpriteText m_messageLabel;
	public ModalAlertPresenter m_alertPresenter;

	/// <summary>
	/// Gives callers of the interface the transform that Component provides to this popup.
	/// </summary>
	public Transform Transform
	{
		get { return transform; }
	}

	public UIButton[] AdditionalButtons
	{
		get { return m_additionalButtons; }
	}

	public float WindowWidth
	{
		get { return m_windowWidth; }
	}

	public float WindowHeight
	{
		get { return m_windowHeight; }
	}

	public UIButton ConfirmButton
	{
		get { return m_confirmButton; }
	}

	public UIButton CancelButton
	{
		get { return m_cancelButton; }
	}

	public SpriteText HeaderLabel
	{
		get { return m_headerLabel; }
	}

	public SpriteText MessageLabel
	{
		get { return m_messageLabel; }
	}

	public ModalAlertPresenter AlertPresenter
	{
		get { return m_alertPresenter; }
	}
}
