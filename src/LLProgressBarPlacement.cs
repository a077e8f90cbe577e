/*
 * Places UIProgressBar controls through the shared placement steps, with no extra configuration.
 */
using UnityEngine;

public class LLProgressBarPlacement : GenericUIControlPlacement<UIProgressBar> {
}
