/*
 * Co-loadable download model reporting progress and completion events and yielding male and female
 * avatar bodies.
 */
using System;
using UnityEngine;

public interface AssetDownloadModel : CoLoadableModel
{
	event EventHandler Complete;
	event EventHandler Progress;
	string DisplayName { get; }
	float ProgressPct {get;}
	AvatarBody MaleBody {get;}
	AvatarBody FemaleBody {get;}
}
