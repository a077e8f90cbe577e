/*
 * Place presenter that exposes its UIPanel.
 */
using UnityEngine;

public interface ScreenPanelPresenter : PlacePresenter{
	UIPanel UIPanel { get; }
}
