/*
 * Paid-pack store tab. StoreSubviewPresenter drives the pack list and its loading. This class adds
 * the purchase dialog sequence, which is reset and started each time the subview binds and unbound
 * with the tab. Its sort handlers map their buttons to tab indexes.
 */
using UnityEngine;
using System.Collections.Generic;

public class StorePaidPresenter : StoreSubviewPresenter<StoreModel, StorePaidView, SongPackModel, SongPackCellView, SongPackCellPresenter>
{
    public PurchaseSongPackDialogSequencePresenter m_purchaseSongPackDialogSequencePresenter;

    public static string ID = "store_paid";
    public override string Id { get { return ID; } }

    public override StoreModel Model { get { return ServiceLocator.Get.GetService<StoreModel> (); } }

    #region overrides

    protected override void SubviewGo ()
    {
    }

    protected override void SubviewGoWithModel ()
    {
    }

    protected override void SubviewBind ()
    {
        // Uses the same Reset, Bind, Go order that UpdateList uses to start the list presenter.
        m_purchaseSongPackDialogSequencePresenter.Reset();
        m_purchaseSongPackDialogSequencePresenter.Bind();
        m_purchaseSongPackDialogSequencePresenter.Go();
    }

    protected override void SubviewUnbind ()
    {
        m_purchaseSongPackDialogSequencePresenter.Unbind();
    }

    protected override List <SongPackModel> ItemModelList {
        get { return ServiceLocator.Get.GetService<StoreModel>().SongPacks; }
    }

    #endregion overrides

    #region button responses

    /// <summary>
    /// Tab indexes: popularity is 0, release date is 1, name is 2.
    /// </summary>
    private void OnSortByPopularity( IUIObject o )
    {
        SortByTabIx( 0 );
    }
    
    private void OnSortByReleaseDate( IUIObject o )
    {
        SortByTabIx( 1 );
    }
    
    private void OnSortByName( IUIObject o )
    {
        SortByTabIx( 2 );
    }
    
    private void SortByTabIx( int tabIx )
    {
    }
    
    private void HighlightActiveSortTab()
    {
    }

    #endregion button responses
}
