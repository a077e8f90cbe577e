using System;

/// <summary>
/// The DL top bar: shows the player's balances, loading them and showing them again whenever a
/// balance updates.
/// </summary>
public class DLPlayerInfoPresenter : MBGenericViewComponentPresenter<NoModel, PlayerInfoView>
{
	private MyGoldNotesModel GoldNotes
	{
		get { return ServiceLocator.Get.GetService<MyGoldNotesModel>(); }
	}

	private MySilverStarsModel SilverStars
	{
		get { return ServiceLocator.Get.GetService<MySilverStarsModel>(); }
	}

	public override void Bind()
	{
		GoldNotes.LoadSucceeded += OnBalanceUpdated;
		SilverStars.LoadSucceeded += OnBalanceUpdated;
	}

	public override void Go()
	{
		m_view.ShowBalances(GoldNotes, SilverStars);
		GoldNotes.Load();
		SilverStars.Load();
	}

	public override void Unbind()
	{
		GoldNotes.LoadSucceeded -= OnBalanceUpdated;
		SilverStars.LoadSucceeded -= OnBalanceUpdated;
	}

	private void OnBalanceUpdated(object sender, EventArgs args)
	{
		m_view.ShowBalances(GoldNotes, SilverStars);
	}
}
