/*
 * Checks the notification bus and the load lifecycle of FakeCheckHandleModel: its success and
 * failure events and state, and its expiry after TTL. Every timing is driven by engine frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneKit;

public class ModelTests
{
	class ShortLivedCheckHandleModel : FakeCheckHandleModel
	{
		/// <summary>
		/// With TTL 1, the expiry test finds the model still fresh at 59 s and expired at 61 s.
		/// </summary>
		public override float TTL { get { return 1f; } }
	}

	[Fact]
	public void ListenerGetsBodyUntilRemovedEvenWhenAnotherLeavesMidDispatch()
	{
		List<object> bodies = new List<object>();
		NotificationTypeListener leaver = null;
		// The leaver removes itself during the first dispatch; the other listener must still
		// receive "first".
		leaver = n => NotificationBus.Get.RemoveListener(LLNotifications.HOME_BUTTON, leaver);
		NotificationTypeListener listener = n => bodies.Add(n.Body);
		NotificationBus.Get.RegisterListener(LLNotifications.HOME_BUTTON, leaver);
		NotificationBus.Get.RegisterListener(LLNotifications.HOME_BUTTON, listener);

		NotificationBus.Get.Dispatch(LLNotifications.HOME_BUTTON, "first");
		NotificationBus.Get.RemoveListener(LLNotifications.HOME_BUTTON, listener);
		NotificationBus.Get.Dispatch(LLNotifications.HOME_BUTTON, "second");

		Assert.Equal(new object[] { "first" }, bodies);
	}

	[Fact]
	public void LoadReportsSuccessAndFailureThroughEventsAndState()
	{
		PlayerLoop.Reset();
		FakeCheckHandleModel model = new GameObject("model").AddComponent<FakeCheckHandleModel>();
		model.m_fakeLatencySecs = 0.1f;
		string raised = null;
		model.LoadSucceeded += (s, e) => raised = "succeeded";
		model.LoadFailed += (s, e) => raised = "failed";
		bool sawSuccess = false, sawFailure = false;
		// The fake's outcome varies between calls, so the loop retries up to 30 times until both
		// outcomes have been seen.
		for (int i = 0; i < 30 && !(sawSuccess && sawFailure); i++)
		{
			raised = null;
			model.CheckHandle("name");
			Frames(5);
			bool failed = model.CheckHandleRequestStatus == CheckHandleRequestStatus.REQUEST_FAILED;
			Assert.Equal(failed ? "failed" : "succeeded", raised);
			Assert.Equal(!failed, model.IsLoaded);
			Assert.Equal(failed ? ErrorType.NETWORK : ErrorType.NONE, model.ErrorType);
			sawSuccess |= !failed;
			sawFailure |= failed;
		}
		Assert.True(sawSuccess && sawFailure);
	}

	[Fact]
	public void LoadedModelExpiresAfterTtlMinutes()
	{
		PlayerLoop.Reset();
		FakeCheckHandleModel model = new GameObject("model").AddComponent<ShortLivedCheckHandleModel>();
		model.m_fakeLatencySecs = 0f;
		for (int i = 0; i < 30 && !model.IsLoaded; i++)
		{
			model.CheckHandle("name");
			Frames(2);
		}
		Assert.True(model.IsLoaded);

		// Converts seconds to frames through PlayerLoop.FrameTime.
		Frames((int)(59f / PlayerLoop.FrameTime));
		Assert.False(model.IsExpired);
		Frames((int)(2f / PlayerLoop.FrameTime));
		Assert.True(model.IsExpired);
	}
}
