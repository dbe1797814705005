/// <summary>
/// A stunt as the Stunts table gives it: its stars and whether it is a landing.
/// </summary>
public class Stunt
{
	public StuntID StuntID { get; private set; }
	public bool IsLanding { get; private set; }
	public float Stars { get; private set; }

	public Stunt(StuntID id, StuntConfig config)
	{
		StuntID = id;
		IsLanding = config.IsLanding;
		Stars = config.Stars;
	}
}
