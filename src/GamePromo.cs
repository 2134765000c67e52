/// <summary>
/// A game listed by the promotion server. A store id left empty means the game isn't on that store.
/// </summary>
public class GamePromo {
	public string name;
	public string androidID;
	public string iosID;
	public string imageLandscapeURL;
	public string imagePortraitURL;

	public bool IsAndroidAvailable() {
		return !string.IsNullOrEmpty(androidID);
	}

	public bool IsIOSAvailable() {
		return !string.IsNullOrEmpty(iosID);
	}
}
