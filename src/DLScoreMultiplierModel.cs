/*
 * Model exposing an integer score multiplier, with update and reset events.
 */
using System;

public interface DLScoreMultiplierModel: Model
{
	event ValueUpdatedEventHandler<Int32> ScoreMultiplierUpdated;
	event EventHandler WasReset;
	int ScoreMultiplier {get;}
}
