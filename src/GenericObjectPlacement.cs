using UnityEngine;

//NOTE: currently only works for PackedSprite component, but potentially could work for all components.
public interface GenericObjectPlacement<T> where T : Component
{
	/// <summary>
	/// The component instance whose placement this object manages.
	/// </summary>
	T ManagedObject { get; }
}
