using System.Reflection;
using Xunit.Sdk;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: FreshStatics]

/// <summary>
/// Before each test, a new notification bus, no cached localization service and no started app: the
/// program keeps these for its whole run, and each test is a new run.
/// </summary>
public class FreshStaticsAttribute : BeforeAfterTestAttribute
{
	public override void Before(MethodInfo test)
	{
		const BindingFlags statics = BindingFlags.NonPublic | BindingFlags.Static;
		typeof(NotificationBus).GetField("s_instance", statics).SetValue(null, new NotificationBus());
		typeof(LStr).GetField("INSTANCE", statics).SetValue(null, null);
		typeof(AppStartup).GetField("m_appStarted", statics).SetValue(null, false);
	}
}
