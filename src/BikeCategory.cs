/// <summary>
/// The bike's category; invalid is the first value and so the default.
/// </summary>
public enum BikeCategory {
	invalid,
	motocross,
	touring,
	speed,
	scooter
}
