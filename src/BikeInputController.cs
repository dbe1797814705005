/// <summary>
/// The input of the bike (see InputController).
/// </summary>
public class BikeInputController : InputController
{
}
