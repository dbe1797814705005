/*
 * Keeps statistics for the current run in memory and lifetime totals stored as JSON in
 * preferences. Starting a game clears the run and adds its bike; ending merges the run into the
 * totals and saves them. A cloud game load calls Destroy.
 */
using UnityEngine;

public class GameStatsManager : AutoSingleton<GameStatsManager>
{
    public GameStats CurrentRun {private set; get;}
    public GameStats Overall {private set; get;}

    protected override void OnAwake()
    {
        DontDestroyOnLoad(this);

        CurrentRun = new GameStats();
        // A missing preference falls back to an empty JSON object.
        Overall = GameStats.FromJsonData(Preference.GetString("GameStats", "{}").hashtableFromJson());
    }

    private void OnEnable()
    {
        BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
    }

    private void OnDisable()
    {
        BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
    }

    private void OnGameLoadedFromCloud()
    {
        Destroy();
    }

    private void Save()
    {
        Preference.SetString("GameStats", Overall.ToJsonData().toJson());
        Preference.Save();
    }

    public void OnGameStarted(Bike bike)
    {
        CurrentRun.Clear();
        CurrentRun.AddBike(bike);
    }

    public void EndGame(Bike currentBike)
    {
        Overall.EndGame(CurrentRun, currentBike);
        Save();
    }
}
