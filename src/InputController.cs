using UnityEngine;

/// <summary>
/// The player's input, read each frame from the engine: a touch on the left half of the screen or
/// the left arrow leans back (tilt +1), the right half or the right arrow leans forward (tilt -1),
/// both at once or the down arrow slam. Only the jetpack's input counts the touches (and held
/// arrows) for the gadgets.
/// </summary>
public class InputController : MonoBehaviour
{
	public bool InputEnabled { get; set; }
	public float Tilt { get; private set; }
	public bool Slam { get; private set; }
	public bool HasTiltedRight { get; set; }
	protected int _touches;

	public virtual int NumberOfTouchesRegistered
	{
		get { return 0; }
	}

	void Update()
	{
		bool left = Input.GetKey(KeyCode.LeftArrow);
		bool right = Input.GetKey(KeyCode.RightArrow);
		int count = (left ? 1 : 0) + (right ? 1 : 0);
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).position.x < Screen.width * 0.5f)
			{
				left = true;
			}
			else
			{
				right = true;
			}
			count++;
		}
		if (!InputEnabled)
		{
			left = right = false;
			count = 0;
		}
		_touches = count;
		Slam = (left && right) || (InputEnabled && Input.GetKey(KeyCode.DownArrow));
		Tilt = Slam ? 0f : (left ? 1f : (right ? -1f : 0f));
		if (right && !left)
		{
			HasTiltedRight = true;
		}
	}
}
