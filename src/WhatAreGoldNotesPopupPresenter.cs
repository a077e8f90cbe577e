/// <summary>
/// Explains gold notes, the currency that buys song packs.
/// </summary>
public class WhatAreGoldNotesPopupPresenter : GenericModalAlertPopupPresenter<DefaultModel, MBModalAlertPopupView>
{
	protected override void SetupAlert()
	{
		m_view.HeaderLabel.Text = "What are Gold Notes?";
		m_view.MessageLabel.Text = "Gold Notes get you song packs in the store. Buy more or earn them free.";
		m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
	}
}
