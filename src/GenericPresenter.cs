/// <summary>
/// Presenter typed to a model class and a view class, each exposed as a settable property.
/// </summary>
public interface GenericPresenter<ModelType, ViewType>: Presenter 
	where ModelType : class, Model 
	where ViewType : class, View {
	ModelType Model { get; set; }
	ViewType View { get; set; }
}
