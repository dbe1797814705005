using System.Collections;
using UnityEngine;

/// <summary>
/// The single-player game's manager. BikeTrialManager builds the ride of the chosen bike (R restarts it);
/// once the bike has crashed and the rider has stopped, the stars (doubled with starDoubler) and bucks
/// picked up are paid and the menu opens on the single-player bike selection. Whether it exists picks
/// the jetpack gadget (CollectibleItem, RiderJetPackBehaviour).
/// </summary>
public class SinglePlayerGameManager : AutoSingleton<SinglePlayerGameManager>
{
	public void Setup(LoadConfigGame configGame)
	{
		AutoSingleton<BikeTrialManager>.Instance.Setup(configGame.Bike);
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(configGame.Bike);
		StartCoroutine(PlayGameCR(configGame.Bike, AutoSingleton<BikeTrialManager>.Instance.BikeController));
	}

	/// <summary>
	/// Ends the run as FrenzyGameManager does: once the bike has crashed and the rider has stopped.
	/// </summary>
	IEnumerator PlayGameCR(Bike bike, BikeController bikeController)
	{
		StartCoroutine(UpdatePickups(bikeController.RiderController));
		while (!bikeController.IsCrashed() || !bikeController.RiderController.HasStoppedMoving())
		{
			yield return null;
		}
		GameStatsManager statsManager = AutoSingleton<GameStatsManager>.Instance;
		statsManager.EndGame(bike);

		LootManager lootManager = AutoSingleton<LootManager>.Instance;
		int stars = statsManager.CurrentRun.GetValue(bike, GameStats.BikeStats.Type.starsPickedUp);
		int bucks = statsManager.CurrentRun.GetValue(bike, GameStats.BikeStats.Type.bucksPickedUp);
		int modifier = lootManager.KnowsItem(LootItemFactory.Create(LootItemType.starDoubler)) ? 2 : 1;
		lootManager.Add(new Inventory(LootItemFactory.Create(LootItemType.star), stars * modifier));
		lootManager.Add(new Inventory(LootItemFactory.Create(LootItemType.buck), bucks));

		GameEvents.OnGameEnded(statsManager.CurrentRun.GetValue(bike, GameStats.BikeStats.Type.maxDistance), stars, bucks, 0, 0,
		                       AutoSingleton<LevelsManager>.Instance.Current.Value, statsManager.Overall.GetValue(bike, GameStats.BikeStats.Type.totalStars), bike.BikeConfig.BikeID);
		Preference.Save(false);
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
	}

	/// <summary>
	/// Refreshes the pickups' colliders around the rider every 0.25 s, as FrenzyGameManager does, until the
	/// menu is loaded.
	/// </summary>
	IEnumerator UpdatePickups(RiderController rider)
	{
		while (true)
		{
			yield return new WaitForSeconds(0.25f);
			PickupManager.Instance.UpdateColliders(rider.Rigidbody.transform.position);
		}
	}
}
