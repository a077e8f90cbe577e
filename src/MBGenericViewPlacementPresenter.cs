/*
 * Lets a presenter take its view from an inspector-assigned placement rather than building one.
 */
using UnityEngine;

public abstract class MBGenericViewPlacementPresenter<ModelType, ViewType, ViewPlacementType> : MBGenericPresenter<ModelType, ViewType>
	where ModelType : class, Model
	where ViewType : Component, View
	where ViewPlacementType : GenericObjectPlacement<ViewType>
{
	public ViewPlacementType m_viewPlacement;
	
	// Functions
	#region Internal
	protected MBGenericViewPlacementPresenter() : base() { }

	protected override ViewType CreateView()
	{
		// m_viewPlacement must be assigned before CreateView runs, or this throws a
		// NullReferenceException.
		return m_viewPlacement.ManagedObject;
	}
	#endregion
}
