/*
 * Wraps one IAPConfig as a purchasable product. Most properties read straight through to the
 * config, and ProductId also writes back into it. The reward list is fetched once when the object
 * is built, GetRewards hands out that same stored list, and Revoke calls Expense on each entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAP
{
    private IAPConfig _config;
    private List<Reward> _rewards;

    public IAP(IAPConfig config)
    {
        _config = config;
        // Rewards are read only here, so GetRewards and Revoke both work on this one stored list.
        _rewards = _config.Rewards.GetRewards();
    }

    public string ProductId
    {
        get { return _config.ProductID; }
        set { _config.ProductID = value; }
    }

    public string Description
    {
        get { return _config.Description; }
    }

    public string DefaultPrice
    {
        get { return _config.DefaultPrice; }
    }

    public string Icon
    {
        get { return _config.Icon; }
    }

    public string LootItemID
    {
        get { return _config.LootItemID; }
    }

    public int Bonus
    {
        get { return _config.Bonus; }
    }

    public bool IsConsumable
    {
        get { return _config.IsConsumable; }
    }

    public float CashValue
    {
        get { return _config.CashValue; }
    }

    public IAPType IAPType
    {
        get { return _config.IAPType; }
    }

    public List<Reward> GetRewards()
    {
        return _rewards;
    }

    public void Revoke()
    {
        // A null reward list makes Revoke do nothing.
        if (_rewards != null)
        {
            foreach (Reward r in _rewards)
            {
                r.Expense();
            }
        }
    }
}
