/*
 * Checks two pieces: the paid store list and the sprite pool. In the list test, Catalogue is
 * registered as the PaidStoreModel service, and AddPack reaches it through the ServiceLocator. The
 * registration therefore has to come before any AddPack. PaidList builds the scene's list view
 * with its presenters. Shown reads each cell's pack name in scroll-list child order. Each list
 * step is followed by a PlayerLoop.Step so the presenter can rebuild its cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneKit;

public class ListTests
{
	/// <summary>
	/// Stands in for the paid catalogue that TWStoreModel reads its packs from (loaded from the
	/// server in the game).
	/// </summary>
	class Catalogue : AbstractCoLoadableModel, PaidStoreModel
	{
		/// <summary>
		/// SongPacks returns this same list, so packs appended later by AddPack are what the store
		/// reads.
		/// </summary>
		public List<SongPackModel> m_packs = new List<SongPackModel>();
		public SongPackModel SelectedSongPack { get; set; }
		public List<SongPackModel> SongPacks { get { return m_packs; } }
		public SongPackModel GetSongPackById(string id) { return null; }
		public bool HasSong(SongModel song) { return false; }
		/// <summary>
		/// Calls LoadSuccess before its first yield, so the load never waits on a server.
		/// </summary>
		protected override IEnumerator DoLoadCoroutine() { LoadSuccess(); yield break; }
		protected override void DoUnload() { }
	}

	static void AddPack(string name, int year, int genreId)
	{
		TWSongPackModel pack = new TWSongPackModel();
		pack.Id = name;
		pack.PackName = name;
		pack.ReleaseDate = new DateTime(year, 1, 1);
		pack.GenreID = genreId;
		(ServiceLocator.Get.GetService<PaidStoreModel>() as Catalogue).m_packs.Add(pack);
	}

	/// <summary>
	/// The paid store list as its scene holds it: the list view and presenter, the scroll list, and
	/// the cell factory with its cell and cell background prefabs.
	/// </summary>
	static StorePaidListPresenter PaidList()
	{
		StorePaidListView list = View<StorePaidListView>();
		Cells<StorePaidListPresenter, SongPackCellPresenter>(list);
		return list.GetComponent<StorePaidListPresenter>();
	}

	static List<string> Shown(StorePaidListPresenter presenter)
	{
		List<string> names = new List<string>();
		// Iterates only the direct children of the scroll list, one per item.
		foreach (Transform item in (presenter.View as StorePaidListView).ScrollList.transform)
		{
			names.Add(item.GetComponentInChildren<SongPackCellView>().PackNameLabel.Text);
		}
		return names;
	}

	[Fact]
	public void PaidListShowsACellPerPackNewestFirstAndOnlyThoseOfTheFilteredGenre()
	{
		PlayerLoop.Reset();
		new FactoryServiceRegistration<StoreModel, TWStoreModel>().RegisterService(ServiceLocator.Get);
		new FactoryServiceRegistration<PaidStoreModel, Catalogue>().RegisterService(ServiceLocator.Get);
		AddPack("Starter Pack", 2010, 1);
		AddPack("Echo Lane Hits", 2012, 2);
		AddPack("Rock Classics", 2011, 1);
		StorePaidListPresenter presenter = PaidList();

		presenter.GoWith(null);
		PlayerLoop.Step();
		// The packs are ordered newest first by release year: 2012, 2011, 2010.
		Assert.Equal(new[] { "Echo Lane Hits", "Rock Classics", "Starter Pack" }, Shown(presenter));

		presenter.FilterList(GenreModel.GENRES[0].AsSongPackFilter());
		PlayerLoop.Step();
		// The GENRES[0] filter keeps only the two packs given genre 1.
		Assert.Equal(new[] { "Rock Classics", "Starter Pack" }, Shown(presenter));
		Assert.Equal(2, presenter.NumItemsPresented);

		presenter.ClearFilter();
		PlayerLoop.Step();
		Assert.Null(presenter.ActiveFilter);
		Assert.Equal(3, (presenter.View as StorePaidListView).ScrollList.Count);
		presenter.Unbind();
		// Unbinding removes every cell from the scroll list.
		Assert.Empty(Shown(presenter));
	}

	[Fact]
	public void SpritePoolHandsOutADeletedSpriteAgainInsteadOfANewOne()
	{
		PlayerLoop.Reset();
		SpritePoolComponent pool = new GameObject("tap pool").AddComponent<SpritePoolComponent>();
		pool.m_prefabs = new PoolableSprite[] { new GameObject("tap").AddComponent<PoolableSprite>() };

		PoolableSprite first = pool.GetInstance();
		// Deleting deactivates the sprite and parents it back under the pool.
		first.Delete();
		Assert.False(first.gameObject.active);
		Assert.Same(pool.transform, first.transform.parent);

		PoolableSprite second = pool.GetInstance();
		// The counts show the first call made a new instance and the second reused it.
		Assert.Same(first, second);
		Assert.True(second.gameObject.active);
		Assert.Equal(1, pool.NumNewCalls);
		Assert.Equal(1, pool.NumReuseGetCalls);

		pool.DestroyPool();
		second.Delete();
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// see.
		Assert.True(second == null);
	}
}
