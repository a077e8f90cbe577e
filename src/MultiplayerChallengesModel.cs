/*
 * Builds the multiplayer challenge list in a coroutine. It reloads the challenges service every
 * time, loads the store and song library only if they aren't loaded yet, and pairs each challenge
 * with its song from the store. A dependency error ends the load through LoadFail with that
 * dependency's error type and message, leaving the previous list untouched. Unloading sets the
 * list to null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerChallengesModel :
    AbstractCoLoadableModel
{
    /// <summary>
    /// Challenges in the model are sorted in their implemented order
    /// </summary>
    private List<MultiplayerChallengeModel>
		m_challenges;


    // Class Properties

	public List<MultiplayerChallengeModel> Challenges
    {
		get { return m_challenges; }
    }

    // AbstractCoLoadableModel Implementation

    protected override IEnumerator DoLoadCoroutine()
    {

        Debug.Log("[" + Time.time + "] " + GetType() + "::DoLoadCoroutine()");
		//brief wait to allow for list to turn over
		yield return new WaitForEndOfFrame();

        // Load the challenges first, unloading it if it was already loaded.
        IChallengesModel challenges = ServiceLocator.Get.GetService<
            IChallengesModel>();

        if (challenges.IsLoaded)
        {
            // The challenges are unloaded first so every load fetches them fresh, unlike the store
            // and library, which are reused when already loaded.
            challenges.Unload();
        }

        yield return StartCoroutine(challenges.LoadCoroutine());

        if (challenges.IsError)
        {
            LoadFail(challenges.ErrorType, challenges.ErrorMessage);
            yield break;
        }

        StoreModel store = ServiceLocator.Get.GetService<StoreModel>();

        if (!store.IsLoaded)
        {
            yield return StartCoroutine(store.LoadCoroutine());
            if (store.IsError)
            {
                LoadFail(store.ErrorType, store.ErrorMessage);
                yield break;
            }
        }

        SongLibraryModel library = ServiceLocator.Get.GetService<SongLibraryModel>();

        if (!library.IsLoaded)
        {
            yield return StartCoroutine(library.LoadCoroutine());
            if (library.IsError)
            {
                LoadFail(library.ErrorType, library.ErrorMessage);
                yield break;
            }
        }

        var loadedChallenges = new List<MultiplayerChallengeModel>();
        foreach (Challenge c in challenges.Challenges)
        {
            // Find the song for the challenge
			SongModel song = store.GetSongById(c.Data.SongId.ToString());

            // A challenge whose song id isn't in the store is logged and skipped, so the list can
            // hold fewer entries than the challenge set.
            if (song == null)
            {
                Debug.LogWarning("[" + Time.time + "] " +
                    GetType() + " unable to find song data for challenge with song id '" +
                    c.Data.SongId + "'");
                continue;
            }

            loadedChallenges.Add(new MultiplayerChallengeModel(c, song));
        }

        // The list is swapped in only after the whole loop, so Challenges keeps its old value
        // until this point.
        m_challenges = loadedChallenges;

        // LoadSuccess is reached only on this path, because each failure above exits with yield
        // break first.
        LoadSuccess();
    }

    protected override void DoUnload()
    {
        m_challenges = null;
    }
}
