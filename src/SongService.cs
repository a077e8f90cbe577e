/*
 * Abstract component that resolves a song model from a song id.
 */
using UnityEngine;

public abstract class SongService : MonoBehaviour
{
	public abstract SongModel GetSongModel(string songId);
}
