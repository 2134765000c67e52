using UnityEngine;

/// <summary>
/// The main menu panel. Raises onEnterMainMenu each time it is shown.
/// </summary>
public class PanelMainMenu : MonoBehaviour {
	public static event System.Action onEnterMainMenu;

	void OnEnable() {
		if(onEnterMainMenu != null) {
			onEnterMainMenu();
		}
	}
}
