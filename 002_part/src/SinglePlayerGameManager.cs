/// <summary>
/// The single-player game's manager: only whether it exists is asked (it picks the jetpack gadget).
/// </summary>
public class SinglePlayerGameManager : AutoSingleton<SinglePlayerGameManager>
{
}
