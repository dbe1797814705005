/*
 * Keeps one instance of each gadget the factory builds and runs a battery economy. Batteries live
 * in the loot inventory, capped at MaxBatteries, and a coroutine adds one each time a countdown of
 * the configured seconds runs out. OnAwake builds the gadget table and calls Init. Init reads the
 * limits, credits batteries for the time since the saved suspend date and restarts the timer, and
 * it runs again when the app resumes. Before preferences are saved, the remaining seconds and the
 * current UTC time are stored for that catch-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GadgetsManager : AutoSingleton<GadgetsManager>
{
    public int MaxBatteries { get; private set; }

    public int Batteries { 
        get { return LootManager.Instance.Get(LootItemFactory.Create("battery")).Amount; }
        private set {
            LootManager.Instance.Set(new Inventory(LootItemFactory.Create("battery"), value));
        }
    }

    /// <summary>
    /// Holds each non-invalid GadgetID the factory returned a gadget for, and ids with a null
    /// gadget are left out.
    /// </summary>
    private Dictionary<GadgetID, Gadget> _allGadgets;
    
    private PersistentInt _lastGadgetActivated;

    /// <summary>
    /// Returns only the gadgets whose config marks them consumable, in dictionary order.
    /// </summary>
    public List<Gadget> GetGadgets()
    {
        var boostersList = new List<Gadget>();
        foreach (var item in _allGadgets)
        {
            if (item.Value.IsConsumable)
            {
                boostersList.Add(item.Value);
            }
        }
        return boostersList;
    }  

    public Gadget GetGadget(GadgetID pID)
    {
        return _allGadgets.ContainsKey(pID) ? _allGadgets[pID] : null;
    }

    public void Cleanup()
    {
        foreach (var gadget in _allGadgets.Values)
        {
            gadget.Cleanup();   
        }
    }

    #region Energy

    private PersistentInt _remainingSeconds;

    private PersistentString _suspendDate;

    private int _configSecondsToRestoreLife;

    private int _secondsToNextLife;

    protected override void OnAwake()
    {
        DontDestroyOnLoad(this);
        _allGadgets = new Dictionary<GadgetID, Gadget>();

        foreach (GadgetID id in Enum.GetValues(typeof(GadgetID)))
        {
            if (id != GadgetID.invalid)
            {
                Gadget gadget = GadgetFactory.Create(id);
                if (gadget != null)
                    _allGadgets.Add(id, gadget);
            }
        }

        _lastGadgetActivated = new PersistentInt("LastGadgetActivated", (int)GadgetID.stuntBall);
        Init();
        base.OnAwake();
    }

    public GadgetID LastGadgetActivated
    {
        get
        {
            return (GadgetID)_lastGadgetActivated.Get();
        }
        set
        {
            _lastGadgetActivated.Set((int)value);
        }
    }

    void OnEnable()
    {
        BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
        SystemEvents.BeforePreferenceSaveEvent += SaveEnergyPreference;
    }

    void OnDisable()
    {
        BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
        SystemEvents.BeforePreferenceSaveEvent -= SaveEnergyPreference;
    }

    void OnGameLoadedFromCloud()
    {
        Destroy();
    }

    void SaveEnergyPreference(bool pause)
    {
        _remainingSeconds.Set(GetTimerSecondsRemaining());
        _suspendDate.Set(DateTime.UtcNow.ToString());
    }

    void Init()
    {
        // Init runs again on resume, so the old countdown coroutine is stopped first to keep just
        // one running.
        StopAllCoroutines();

        MaxBatteries = Database.KeyValuesDB.Get<int>("BATTERY_MAX_BATTERIES", 10);
        _configSecondsToRestoreLife = Database.KeyValuesDB.Get<int>("BATTERY_SECONDS_TO_RESTORE", 900);

        DateTime dateNow = DateTime.UtcNow;
        _remainingSeconds = new PersistentInt("EnergyRemainingSeconds", _configSecondsToRestoreLife);
        _suspendDate = new PersistentString("EnergySuspendDate", dateNow.ToString());

        TimeSpan timeSpan = dateNow - DateTime.Parse(_suspendDate.Get());

        int totalSecondsPassed = Mathf.RoundToInt((float)timeSpan.TotalSeconds);

        // Example with 900 seconds per battery: saved remaining 100 and 2000 seconds away gives
        // one battery for the first 100, then 1900 / 900 = 2 more, and the next in 900 - 1900 %
        // 900 = 800 seconds. After only 60 seconds away, 40 remain.
        if (totalSecondsPassed > _remainingSeconds.Get())
        {
            AddBatteries(1);
            totalSecondsPassed -= _remainingSeconds.Get();
            AddBatteries(Mathf.FloorToInt(totalSecondsPassed / _configSecondsToRestoreLife));
            _secondsToNextLife =  _configSecondsToRestoreLife - (totalSecondsPassed % _configSecondsToRestoreLife);
        }
        else
        {
            _secondsToNextLife = _remainingSeconds.Get() - totalSecondsPassed;
        }

        StartCoroutine(TimerCR());
    }

    public int GetTimerSecondsRemaining()
    {
        return _secondsToNextLife;
    }

    public string GetRemainingTimeString()
    {
        if (Batteries < MaxBatteries)
        {
            return TimeUtil.FormatBuilder(_secondsToNextLife);
        }
        else
        {
            return "txt_batteryFull".Localize();
        }
    }
    #endregion

    public bool IsGadgetActivated(GadgetID pID)
    {
        // The table is indexed directly, so an id missing from it throws instead of returning
        // false.
        return pID != GadgetID.invalid && _allGadgets[pID].Activated;
    }

    public void AddBatteries(int count)
    {
        // The clamp keeps the count at most MaxBatteries, so RefillBatteries tops up to exactly
        // the cap.
        if (Batteries > MaxBatteries) return;

        Batteries = Mathf.Min(Batteries + count, MaxBatteries);
    }

    public void ConsumeBattery(int count)
    {
        Batteries = Mathf.Max(0, Batteries - count);
    }

    public void RefillBatteries()
    {
        AddBatteries(MaxBatteries - Batteries);
    }
   
    private void SaveBatteryPreference(bool pause)
    {
        _remainingSeconds.Set(GetTimerSecondsRemaining());
        _suspendDate.Set(DateTime.UtcNow.ToString());
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            Init();
        }
    }

    IEnumerator TimerCR()
    {
        while (true)
        {
            // When batteries are full, nothing is added and the countdown is reset every second,
            // so it starts from a full interval once a battery is spent.
            if (Batteries < MaxBatteries)
            {
                while (_secondsToNextLife > 0)
                {
                    _secondsToNextLife -= 1;
                    yield return new WaitForSeconds(1);
                }

                AddBatteries(1);
            }

            _secondsToNextLife = _configSecondsToRestoreLife;

            yield return new WaitForSeconds(1);
        }
    }
    
}
