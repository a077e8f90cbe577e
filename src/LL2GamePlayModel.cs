/*
 * Extends the gameplay model with scene initialization, cleanup, pause, resume, restart and
 * challenge play. It raises events for pause, resume, restart and inactivity pause.
 */
using System;
using UnityEngine;

public interface LL2GamePlayModel : GamePlayModel{
    void InitWith(GameModel sceneModel);

	void Cleanup();

    event EventHandler Paused;
	event EventHandler Resumed;
	event EventHandler Restarted;
	event EventHandler PausedForInactivity;
	
	void TogglePause();
	void Pause();
	void Resume();
	void Restart();
	
	ISong GamePlayData {get;}

    void PlayChallenge(MultiplayerChallengeModel challenge, LibrarySongModel song);
}
