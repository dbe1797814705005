/// <summary>
/// Jetpack gadget whose capacity, force, maximum speed and maximum height are read from the
/// config's JSON data, with 3, 150, 50 and 40 passed as defaults. GasLeft is clamped above at
/// capacity but not below. GetValue01 gives the fill fraction, and Reset refills to capacity.
/// </summary>
public class JetPackGadget : Gadget
{
    private float _gasLeft;

    public JetPackGadget(GadgetConfig gc) : base(gc)
    {
        GasCapacity = JsonUtil.ExtractFloat(gc.Data.hashtableFromJson(), "amount", 3f, true);
        Force = JsonUtil.ExtractFloat(gc.Data.hashtableFromJson(), "force", 150f, true);
        MaxSpeed = JsonUtil.ExtractFloat(gc.Data.hashtableFromJson(), "maxSpeed", 50f, true);
        MaxHeight = JsonUtil.ExtractFloat(gc.Data.hashtableFromJson(), "maxHeight", 40f, true);

        GasLeft = GasCapacity;
    }

    public float GasLeft
    {
        get { return _gasLeft; }
        set
        {
            if (value > GasCapacity)
                _gasLeft = GasCapacity;
            else
                _gasLeft = value;
        }
    }

    public float GasCapacity { get; private set; }

    public float MaxSpeed { get; private set; }

    public float MaxHeight { get; private set; }

    public float Force { get; private set; }

    public float GetValue01()
    {
        return GasLeft/GasCapacity;
    }

    public void Reset()
    {
        GasLeft = GasCapacity;
    }
}
