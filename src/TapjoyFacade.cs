/*
 * Contract for the Tapjoy integration: initializing it, showing featured apps and offers, and
 * reporting completed actions by id.
 */
using UnityEngine;
using System.Collections.Generic;
using StringDict = System.Collections.Generic.Dictionary<string, string>;

public interface TapjoyFacade : Model {
	void Init();
	void ShowFeaturedApp();
	void ShowOffers();
	void ActionComplete(string actionId);
}
