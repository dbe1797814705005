/// <summary>
/// Covers the screen while something loads; on top, it keeps the taps from the pages below.
/// </summary>
public class MetroMenuLoadingOverlay : MetroMenuPage {

	public MetroMenuPage Setup() {
		AddSolidBackground(MetroSkin.SemiTransparent);
		Add(MetroLabel.Create("txt_loading"));
		return this;
	}
}
