/*
 * Analytics facade that starts a session, tags events with optional string attributes, and tags
 * screens.
 */
using System.Collections.Generic;
using UnityEngine;

public interface LocalyticsFacade : Model {
	void StartSession();
	void TagEvent(string eventName);
	void TagEventWithAttributes(string eventName, Dictionary<string, string> parameters);
	void TagScreen(string screenName);
}
