/// <summary>
/// Presenter for a modal popup, with open, close and an open-state flag.
/// </summary>
public interface ModalAlertPopupPresenter : Presenter {
	bool IsOpen { get; }
	void Open();
	void Close();
}
