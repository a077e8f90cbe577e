/*
 * Model exposing a float Progress, with events for updates and for resets.
 */
using System;

public interface DLProgressModel: Model
{
	event ValueUpdatedEventHandler<float> ProgressUpdated;
	event EventHandler WasReset;
	float Progress {get;}
}
