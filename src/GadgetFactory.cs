public static class GadgetFactory {

	/// <summary>
	/// Null for a gadget the Gadgets table lacks or that has no behaviour of its own.
	/// </summary>
	public static Gadget Create(GadgetID id) {
		GadgetConfig config = Database.GadgetsDB.GetGadgetConfig(id);
		if (config.GadgetID == GadgetID.invalid) {
			return null;
		}
		switch (id) {
		case GadgetID.jetPack:
		case GadgetID.jetPackD:
		case GadgetID.survivalSmall:
			return new JetPackGadget(config);
		case GadgetID.stuntBall:
			return new StuntBallGadget(config);
		}
		return null;
	}
}
