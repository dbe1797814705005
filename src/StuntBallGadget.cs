/// <summary>
/// Stunt ball whose tuning comes from the config's JSON data: slam speed, bounces before it breaks
/// and bounce force.
/// </summary>
public class StuntBallGadget : Gadget {

	private int _bounces;

	public StuntBallGadget(GadgetConfig gc) : base(gc) {
		Slam = JsonUtil.ExtractFloat(gc.Data.hashtableFromJson(), "slam", -1f, true);
		Force = JsonUtil.ExtractFloat(gc.Data.hashtableFromJson(), "force", 10f, true);
		_bounces = JsonUtil.ExtractInt(gc.Data.hashtableFromJson(), "bounces", 3, true);
		Reset();
	}

	public float Slam { get; private set; }

	public float Force { get; private set; }

	public int BounceLeft { get; set; }

	public void Reset() {
		BounceLeft = _bounces;
	}
}
