/// <summary>
/// Gameplay model combining song stars and exposing song gameplay data.
/// </summary>
public interface DLAppGamePlayModel : SongStarsModel, GamePlayModel 
{
	DLSongGamePlayData GamePlayData {get;}
}
