/*
 * Places UIButton controls through the shared placement steps, with no extra configuration.
 */
using UnityEngine;

public class LLButtonPlacement : GenericUIControlPlacement<UIButton> {
}
