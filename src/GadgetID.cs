/// <summary>
/// Gadget kinds; invalid marks an id the Gadgets table lacks.
/// </summary>
public enum GadgetID {
	invalid,
	jetPack,
	jetPackD,
	stuntBall,
	survivalSmall
}
