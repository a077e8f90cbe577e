/*
 * Lists the library's playable, verifying, queued and downloading songs, sorted by download status
 * and then title. Building the list also adds two extra cells: a visit-store button that opens the
 * paid store subview, and an ad cell inserted at position 0 when an ad factory is assigned. Both
 * extra cells are cleared before each rebuild and in ClearItems, so they do not pile up across
 * rebuilds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SongSelectionListPresenter : ListPresenter<SongLibraryModel, SongSelectionListView, SongModel, SongSelectionCellView, SongSelectionCellPresenter> {

  public bool m_visitStoreCellFirst;

  private LL2FullCellAdCellView m_adCell;

  private UIListButton m_visitStoreCell;

  /// <summary>
  /// Shifts the base position by one, forward when the store cell comes first and back otherwise: a
  /// base of 5 gives 6 or 4.
  /// </summary>
  protected override int NextAddItemPosition {
    get {
      return base.NextAddItemPosition + (m_visitStoreCellFirst ? 1 : -1);
    }
  }

  protected override System.Collections.Generic.List<SongModel> ItemModelList {
    get {
      return ServiceLocator.Get.GetService<SongLibraryModel>().PlayableVerifyingQueuedAndDownloadingSongs;
    }
  }

  protected override System.Collections.Generic.IComparer<SongModel> DefaultSort {
    get {
      return SortSongs.BY_SONG_DOWNLOAD_STATUS_AND_TITLE;
    }
  }

  private void OnVisitStoreClick(IUIObject o) {
    ServiceLocator.Get.GetService<StoreModel>().ActiveSubview = StoreSubViewType.PAID;
    ServiceLocator.Get.GetService<AppController>().GoToPlace(StoreScreen.PLACE);
  }

  protected override void CreateList(List<SongModel> items) {
    base.CreateList(items);
    ClearVisitSongStoreCell();
    m_visitStoreCell = (UIListButton) m_view.ScrollList.CreateItem(m_view.VisitSongStoreCellPrefab.gameObject);
    m_visitStoreCell.SetValueChangedDelegate(OnVisitStoreClick);

    ClearAdCell();
    LL2FullCellAdCellFactory f = m_view.FullCellAdCellFactory;
    if (f != null) {
      m_adCell = f.GetInstance();
      m_adCell.Presenter.Reset();
      m_adCell.Presenter.Bind();
      IUIListObject o = (IUIListObject) m_adCell.CellViewBkg.GetComponent(typeof(IUIListObject));
      m_view.ScrollList.InsertItem(o, 0);
    }
  }

  protected override void AfterCreateListComplete() {
    // not needed for now
  }

  public override void ClearItems() {
    base.ClearItems();
    ClearVisitSongStoreCell();
    ClearAdCell();
  }

  private void ClearVisitSongStoreCell() {
    if (m_visitStoreCell != null) {
      Object.Destroy(m_visitStoreCell.gameObject);
      m_visitStoreCell = null;
    }
  }

  private void ClearAdCell() {
    if (m_adCell != null) {
      m_adCell.Presenter.Unbind();
      m_adCell = null;
    }
  }
}
