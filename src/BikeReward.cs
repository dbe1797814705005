/*
 * Grants one bike, found by ID in the BikesManager's full bike list at construction. Redeem
 * unlocks it. When no bike matched, the name is empty, the widget is a blank spacer and Redeem
 * does nothing.
 */
using System;
using System.Collections;

public class BikeReward : Reward
{
    public BikeReward(int weight, string bikeID) : base(weight)
    {
        // List.Find yields null when no bike has this ID. GetWidget, Redeem and GetName check for that.
        this._bike = AutoSingleton<BikesManager>.Instance.GetAllBikes().Find((Bike b) => b.BikeConfig.BikeID == bikeID);
    }

    public override int GetAmount()
    {
        // A bike reward always counts as one unit, so ToString gives the bike ID followed by " -
        // 1".
        return 1;
    }

    public override UnityEngine.GameObject GetPrefab()
    {
        return UnityEngine.Object.Instantiate(this._bike.VisualPrefab) as UnityEngine.GameObject;
    }

    public override MetroWidget GetWidget(float scale)
    {
        if (this._bike != null)
        {
            return MetroIconBike.Create(this._bike, scale);
        }
        return MetroSpacer.Create();
    }

    public override Hashtable ToJson()
    {
        Hashtable jsonData = new Hashtable();
        jsonData["Weight"] = this.Weight;
        jsonData["RewardType"] = RewardType.bikeReward.ToString();
        // Writes the ID through GetName, so a reward whose bike was not found is saved with an
        // empty BikeID.
        jsonData["BikeID"] = this.GetName();
        return jsonData;
    }

    public override string GetName()
    {
        if (this._bike != null)
        {
            return this._bike.BikeConfig.BikeID;
        }
        return string.Empty;
    }

    public override void Redeem()
    {
        if (this._bike != null)
        {
            AutoSingleton<BikesManager>.Instance.UnlockBike(this._bike);
        }
    }

    /// <summary>
    /// Expense and LogSourceEvent have no effect for bike rewards.
    /// </summary>
    public override void Expense()
    {
    }

    public override void LogSourceEvent(string sourceType)
    {
    }

    public override string ToString()
    {
        return this.GetName() + " - " + this.GetAmount();
    }

    private Bike _bike;
}
