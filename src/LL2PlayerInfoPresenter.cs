using System;

/// <summary>
/// The LL2 top bar: shows the model's screen title and the balances, loading them and showing them
/// again whenever a balance updates. With ReportInternetDrops set, losing the server opens the
/// internet drop alert.
/// </summary>
public class LL2PlayerInfoPresenter : MBGenericViewComponentPresenter<LL2PlayerInfoModel, PlayerInfoView>
{
	public TWSErrorAlertPopupPresenter m_internetDropAlert;

	/// <summary>
	/// Takes effect only while the server is reachable: the screens report an unreachable server
	/// themselves when they bind.
	/// </summary>
	public bool ReportInternetDrops
	{
		set
		{
			NetworkAccessModel network = ServiceLocator.Get.GetService<NetworkAccessModel>();
			network.LoadFailed -= OnNetworkAccessFailed;
			if (value && network.IsInternetReachable)
			{
				network.LoadFailed += OnNetworkAccessFailed;
			}
		}
	}

	public override void Bind()
	{
		Model.GoldNotes.LoadSucceeded += OnBalanceUpdated;
		Model.SilverStars.LoadSucceeded += OnBalanceUpdated;
	}

	public override void Go()
	{
		m_view.TitleLabel.Text = Model.ScreenTitle;
		m_view.ShowBalances(Model.GoldNotes, Model.SilverStars);
		Model.Load();
	}

	public override void Unbind()
	{
		Model.GoldNotes.LoadSucceeded -= OnBalanceUpdated;
		Model.SilverStars.LoadSucceeded -= OnBalanceUpdated;
		ReportInternetDrops = false;
		m_internetDropAlert.Close();
	}

	private void OnBalanceUpdated(object sender, EventArgs args)
	{
		m_view.ShowBalances(Model.GoldNotes, Model.SilverStars);
	}

	private void OnNetworkAccessFailed(object sender, EventArgs args)
	{
		NetworkAccessModel network = sender as NetworkAccessModel;
		m_internetDropAlert.Open(new TWSError(network.ErrorType, network.ErrorMessage));
	}
}
