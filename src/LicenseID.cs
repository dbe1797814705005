/// <summary>
/// Ordinary licences run from D up to CCPlus; PRT is the cross-promotion licence.
/// </summary>
public enum LicenseID {
	Invalid = -1,
	D,
	C,
	B,
	A,
	S,
	CCPlus,
	PRT
}
