/// <summary>
/// The game's orientation, which picks the promotion banner.
/// </summary>
public enum ScreenType {
	Landscape,
	Portrait
}
