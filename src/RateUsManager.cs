/*
 * Counts completed levels in PlayerPrefs under "NUMOFLEVELPLAYED" and fades in a rating panel once
 * the count reaches NumberOfLevelPlayedToShowRateUs. Each button logs the choice to analytics and
 * rewrites the counter: Yes stores -10, which stops all later prompts, Later stores 0, and Never
 * stores -9. Button handlers are attached when the fade-in finishes and detached when the fade-out
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsManager : MonoBehaviour {
	private const string iOSURL = "itms-apps://itunes.apple.com/app/id";
	private const string ANDROIDURL = "market://details?id=";

	public Button btnYes;
	public Button btnLater;
	public Button btnNever;
	public UIObjectMove uiMove;
	public GameObject panelRate;

	public int NumberOfLevelPlayedToShowRateUs = 3;

	void Awake() {
		// Plain assignment replaces any handler already held by onLevelComplete.
		GameManager.onLevelComplete = CheckIfPromptRateDialogue;
	}

	void AddButtonListeners() {
		btnYes.onClick.AddListener(OnClickedYes);
		btnLater.onClick.AddListener(OnClickedLater);
		btnNever.onClick.AddListener(OnClickedNever);
	}

	void RemoveButtonListener() {
		btnYes.onClick.RemoveListener(OnClickedYes);
		btnLater.onClick.RemoveListener(OnClickedLater);
		btnNever.onClick.RemoveListener(OnClickedNever);
	}

	void OnClickedYes() {
		Application.OpenURL(ANDROIDURL + "com.lorralin.brainphysics");

		FBAnalytics.Instance.OnClickRateUs("YES");

		PlayerPrefs.SetInt("NUMOFLEVELPLAYED", -10);
		PlayerPrefs.Save();

		HidePopup();
	}

	void OnClickedLater() {
		FBAnalytics.Instance.OnClickRateUs("LATER");
		PlayerPrefs.SetInt("NUMOFLEVELPLAYED", 0);

		PlayerPrefs.Save();
		HidePopup();
	}

	void OnClickedNever() {
		FBAnalytics.Instance.OnClickRateUs("NEVER");
		// -9 is an ordinary count, not the stop value: with threshold 3, it takes 12 more
		// completions to climb from -9 to 3.
		PlayerPrefs.SetInt("NUMOFLEVELPLAYED", -9);
		PlayerPrefs.Save();

		HidePopup();
	}

	public void CheckIfPromptRateDialogue() {
		int curNumLevelPlayed = PlayerPrefs.GetInt("NUMOFLEVELPLAYED", 0);
		if(curNumLevelPlayed == -10) {
			return;
		}

		curNumLevelPlayed++;
		// On reaching the threshold the count is not saved, so it stays one below. The popup then
		// prompts on every completion until a button rewrites it.
		if(curNumLevelPlayed >= NumberOfLevelPlayedToShowRateUs) {
			PromptPopup();
		} else {
			PlayerPrefs.SetInt("NUMOFLEVELPLAYED", curNumLevelPlayed);
		}

		PlayerPrefs.Save();
	}

	public void PromptPopup() {
		panelRate.SetActive(true);
		// The buttons get their handlers only after the fade-in completes.
		uiMove.FadeIn(false, AddButtonListeners);
	}

	void HidePopup() {
		uiMove.FadeOut(false, FadeOut);
	}

	void FadeOut() {
		RemoveButtonListener();
		this.gameObject.SetActive(false);
	}


}
