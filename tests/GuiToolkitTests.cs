using UnityEngine;
using Xunit;

public class GuiToolkitTests
{
	static void Tap(AutoSpriteControlBase control)
	{
		control.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
	}

	/// <summary>
	/// The store's genre list as its scene holds it: the list view with its scroll list and cell
	/// factory, whose prefabs are a genre cell (view, presenter, label) and a cell background.
	/// </summary>
	[Fact]
	public void PressingAGenreCellOfTheStoreGenreListAsksToFilterByThatGenre()
	{
		PlayerLoop.Reset();
		GameObject cell = new GameObject("genre cell");
		LL2SongStoreGenreCellView cellView = cell.AddComponent<LL2SongStoreGenreCellView>();
		cell.AddComponent<LL2SongStoreGenreCellPresenter>();
		cellView.m_genreNameLabel = new GameObject("label").AddComponent<SpriteText>();
		cellView.m_genreNameLabel.transform.parent = cell.transform;
		CellViewBkg bkg = new GameObject("cell bkg").AddComponent<CellViewBkg>();
		bkg.m_button = bkg.gameObject.AddComponent<ContainerClippingUIListButton>();

		GameObject list = new GameObject("genre list");
		LL2SongStoreGenreListView listView = list.AddComponent<LL2SongStoreGenreListView>();
		listView.m_scrollList = list.AddComponent<UIScrollList>();
		listView.m_cellFactory = list.AddComponent<LL2SongStoreGenreCellFactory>();
		listView.m_cellFactory.m_cellPrefab = cellView;
		listView.m_cellFactory.m_cellBkgPrefab = bkg;
		LL2SongStoreGenreListPresenter presenter = list.AddComponent<LL2SongStoreGenreListPresenter>();

		presenter.GoWith(null);
		PlayerLoop.Step();
		Assert.Equal(GenreModel.GENRES.Length, listView.ScrollList.Count);
		LL2SongStoreGenreCellView pop = list.GetComponentsInChildren<LL2SongStoreGenreCellView>()[2];
		Assert.Equal("Pop", pop.GenreNameLabel.Text);

		object filter = null;
		NotificationTypeListener listener = n => filter = n.Body;
		NotificationBus.Get.RegisterListener(GenreNotifications.FILTER, listener);
		Tap(pop.Button);
		NotificationBus.Get.RemoveListener(GenreNotifications.FILTER, listener);
		Assert.Same(GenreModel.GENRES[2], filter);

		presenter.Unbind();
		Assert.Equal(0, listView.ScrollList.Count);
	}
}
