/*
 * Places UIStateToggleBtn controls through the shared placement steps, with no extra
 * configuration.
 */
using UnityEngine;

public class LLStateToggleButtonPlacement : GenericUIControlPlacement<UIStateToggleBtn> {
}
