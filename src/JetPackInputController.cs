/// <summary>
/// The input of the rider with a gadget after the crash: it also counts the touches (see
/// InputController).
/// </summary>
public class JetPackInputController : InputController
{
	public override int NumberOfTouchesRegistered
	{
		get { return _touches; }
	}
}
