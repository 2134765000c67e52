using UnityEngine;

/// <summary>
/// Runs the game's levels and calls onLevelComplete when one is finished.
/// </summary>
public class GameManager : MonoBehaviour {
	public static System.Action onLevelComplete;

	public void LevelComplete() {
		if(onLevelComplete != null) {
			onLevelComplete();
		}
	}
}
