/*
 * Places UITextField controls through the shared placement steps, with no extra configuration.
 */
using UnityEngine;

public class LLTextFieldPlacement : GenericUIControlPlacement<UITextField> {
}
