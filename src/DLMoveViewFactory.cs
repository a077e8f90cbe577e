/// <summary>
/// Configures from song gameplay data, returns move views by id, and deletes presenters or the
/// pool.
/// </summary>
public interface DLMoveViewFactory
{
	void ConfigureWith(DLSongGamePlayData songData);
	DLMovePresenter DeleteMove(DLMovePresenter p);
	DLMoveView GetMove(string moveId);
	void DeleteMovePool();
}
