/// <summary>
/// The input of the rider (see InputController).
/// </summary>
public class RiderInputController : InputController
{
}
