/*
 * Popup view with header and message labels, confirm and cancel buttons, extra buttons, window
 * size and its alert presenter.
 */
using UnityEngine;

public interface ModalAlertPopupView : View {
	Transform Transform { get; }
	UIButton[] AdditionalButtons { get; }
	float WindowWidth { get; }
	float WindowHeight { get; }
	UIButton ConfirmButton { get; }		//required
	UIButton CancelButton { get; }		//required
	SpriteText HeaderLabel { get; }		//required
	SpriteText MessageLabel { get; }	//required
	ModalAlertPresenter AlertPresenter { get; }
}
