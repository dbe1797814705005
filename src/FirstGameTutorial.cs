/*
 * Requests a load of the tutorial configuration that leads to single-player bike selection, then
 * calls the continuation.
 */
using System;
using UnityEngine;

public class FirstGameTutorial : ITutorial
{
	#region implemented abstract members of Tutorial

	public void Show (Action continuation)
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigTutorial(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection));

		continuation();
	}
	#endregion
}
