/*
 * Abstract component whose subclasses build the request that fetches ad definitions.
 */
using UnityEngine;

public abstract class AdManagerService : MonoBehaviour
{
	public abstract AdManagerRequest GetAdsByDeviceID();
}
