/*
 * List presenter whose items are the venue cell models of the selection model.
 */
using System.Collections.Generic;

public class VenueListPresenter : ListPresenter<VenueSelectionModel, VenueListView, VenueCellModel, VenueCellView, VenueCellPresenter>
{
	protected override List<VenueCellModel> ItemModelList 
	{ 
		get { return Model.Venues; } 
	}
}
