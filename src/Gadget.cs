/// <summary>
/// Base for gadgets. It exposes read-only settings from the GadgetConfig it is given and counts as
/// unlocked when the loot inventory holds a positive amount of the config's loot item. Activate
/// sets a flag and spends one battery through GadgetsManager, and Cleanup clears the flag.
/// </summary>
public abstract class Gadget
{
    private GadgetConfig _gc;

    protected Gadget(GadgetConfig gc)
    {
        _gc = gc;
    }

    public GadgetID ID
    {
        get { return _gc.GadgetID; }
    }

    public string Prefab
    {
        get { return _gc.Prefab; }
    }

    public string MenuPrefab
    {
        get { return _gc.MenuPrefab; }
    }

    public string TutorialPrefab
    {
        get { return _gc.TutorialPrefab; }
    }

    
    public string Description
    {
        get { return _gc.Description; }
    }

    public string LockedDescription
    {
        get { return _gc.LockedDescription; }
    }

    public string TutorialDescription
    {
        get { return _gc.TutorialDescription; }
    }

    public bool IsConsumable
    {
        get { return _gc.IsConsumable; }
    }

    public bool Activated { get; protected set; }

    public bool isUnlocked
    {
        get { return LootManager.Instance.Get(LootItemFactory.Create(_gc.LootItemID)).Amount > 0; }
    }

    public void Activate()
    {
        Activated = true;
        GadgetsManager.Instance.ConsumeBattery(1);
    }

    public virtual void Cleanup()
    {
        Activated = false;    
    }
}
