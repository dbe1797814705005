/// <summary>
/// Kinds of pickup; invalid marks a type the Collectibles table lacks.
/// </summary>
public enum CollectibleType {
	invalid,
	star,
	buck,
	gas,
	pinataStar,
	pinataGas,
	jetPack,
	stuntBall
}
