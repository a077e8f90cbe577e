/*
 * Keeps the current-location label in step with CurrentLocationModel. Bind subscribes to the
 * model's LoadSucceeded event and to the CURRENT_LOCATION_UPDATED bus notification, and Unbind
 * removes both. Go and both handlers redraw through DisplayCurrentLocation, which shows the
 * model's display string or a fallback text.
 */
using System;

public class CurrentLocationPresenter : MBGenericViewComponentPresenter<CurrentLocationModel, CurrentLocationView>
{

    private static string LS_CURRENT_LOCATION_UNKNOWN = "LocationMNoCurrentLocation";

    /// <summary>
    /// Read from the service locator on every access; the presenter holds no reference of its own.
    /// </summary>
    public override CurrentLocationModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<CurrentLocationModel>();
        }
    }

    public override void Bind()
    {
        this.Model.LoadSucceeded += OnCurrentLocation;
        NotificationBus.Get.RegisterListener<LLNotifications>(LLNotifications.CURRENT_LOCATION_UPDATED, OnCurrentLocation);
    }

    public override void Go()
    {
        DisplayCurrentLocation();
    }

    public override void Unbind()
    {
        this.Model.LoadSucceeded -= OnCurrentLocation;
        NotificationBus.Get.RemoveListener<LLNotifications>(LLNotifications.CURRENT_LOCATION_UPDATED, OnCurrentLocation);
    }

    /// <summary>
    /// Two overloads share one name so it fits both the bus listener signature and the
    /// EventHandler-style model event.
    /// </summary>
    private void OnCurrentLocation(Notification n)
    {
        DisplayCurrentLocation();
    }

    private void OnCurrentLocation(object sender, EventArgs args)
    {
        DisplayCurrentLocation();
    }

    private void DisplayCurrentLocation()
    {
        CurrentLocationModel model = this.Model;
        string currentLocation = null;
        if (model.IsLocationSet)
        {
            TWLocationInfo info = model.LocationInfo;
            currentLocation = info.ToDefaultDisplayString();
        }
        else
        {
            currentLocation = LStr.Get(LS_CURRENT_LOCATION_UNKNOWN);
        }

        m_view.CurrentLocationLabel.Text = currentLocation;
    }
}
