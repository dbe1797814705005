/*
 * Base for weighted rewards. Subclasses supply the amount, prefab, widget, name, JSON form,
 * redeeming and expensing, and FromJsonData hands a saved table to RewardFactory.
 */
using System.Collections;

public abstract class Reward
{
    protected Reward(int weight)
    {
        this.Weight = weight;
    }

    public int Weight { get; private set; }

    public static Reward FromJsonData(Hashtable data)
    {
        return RewardFactory.Create(data);
    }

    public virtual string GetTitle()
    {
        // Default title for subclasses that do not override it.
        return "txt_otherNewReward";
    }

    public abstract int GetAmount();

    public abstract UnityEngine.GameObject GetPrefab();

    public abstract MetroWidget GetWidget(float scale);

    public abstract Hashtable ToJson();

    public abstract void Redeem();

    public abstract string GetName();

    public abstract void Expense();

    public abstract void LogSourceEvent(string sourceType);
}
