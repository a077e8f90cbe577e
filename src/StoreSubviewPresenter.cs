/*
 * Base for store tabs that show a list backed by a loadable model. Bind subscribes to the model's
 * load events, resets, and then calls the subclass bind hook. Go fills the list at once if the
 * model is already loaded; otherwise OnModelLoadSuccess fills it when loading finishes. Unbind
 * reverses this: it unbinds the list, closes the optional load-failure alert and releases the
 * view. Subclasses plug in through the empty Subview hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class StoreSubviewPresenter<ModelType, ViewType, ItemModelType, ItemViewType, ItemPresenterType> : MBGenericViewComponentPresenter<ModelType, ViewType>, Presenter, PresenterWithId
    where ModelType : class, LoadableModel
    where ViewType : StoreSubviewView
    where ItemModelType : class, Model
    where ItemViewType : class, View
    where ItemPresenterType : GenericPresenter<ItemModelType, ItemViewType>
{
    public TWSErrorAlertPopupPresenter m_loadFailedAlertPresenter;

    public abstract string Id { get; }
    
    #region presenter overrides

    public override void Go ()
    {
        // Bind subscribes before Go runs, so a model that is still loading is picked up later by
        // OnModelLoadSuccess.
        if (Model.IsLoaded)
            GoWithModel();

        SubviewGo();
    }

    protected virtual void SubviewGoWithModel ()
    {
    }

    protected virtual void SubviewGo ()
    {
    }

    protected virtual void SubviewBind ()
    {
    }

    protected virtual void SubviewUnbind ()
    {
    }

    public override void Bind ()
    {
        Model.LoadSucceeded += OnModelLoadSuccess;
        Model.LoadFailed += OnModelLoadFail;

        Reset();

        SubviewBind();
    }
    
    public override void Unbind ()
    {
        Model.LoadSucceeded -= OnModelLoadSuccess;
        Model.LoadFailed -= OnModelLoadFail;
        
        m_view.ListView.Presenter.Unbind();
        
        SubviewUnbind();

        // The alert field is optional; a tab without one skips both closing and opening it.
        if (m_loadFailedAlertPresenter != null)
            m_loadFailedAlertPresenter.Close();
        
        m_view.Release();
    }
    
    #endregion presenter overrides

    protected void GoWithModel()
    {
        UpdateList();

        SubviewGoWithModel();
    }

    protected void UpdateList()
    {
        // Reset, Bind and Go run on every refresh, including each later LoadSucceeded event.
        Presenter listPresenter = m_view.ListView.Presenter;

        listPresenter.Reset();
        listPresenter.Bind();
        listPresenter.Go();
    }

    protected virtual void OnModelLoadFail( object sender, System.EventArgs args )
    {
        var loadableModel = Model;
        Debug.Log( GetType().ToString() + "::OnModelLoadFail: errortype=" + loadableModel.ErrorType + ", error=" + loadableModel.ErrorMessage );

        if (m_loadFailedAlertPresenter != null)
            m_loadFailedAlertPresenter.Open( new TWSError( loadableModel.ErrorType, loadableModel.ErrorMessage ) );
    }


    private void OnModelLoadSuccess( object sender, System.EventArgs args )
    {
        GoWithModel();
    }

    protected abstract List<ItemModelType> ItemModelList { get;}
}
