/*
 * Downloads a JSON list of promoted games from url and, on every numCountToShow-th main-menu
 * entry, shows a popup with a random game's image that opens its Android store page. Entering the
 * main menu calls LoadRandomGame. If the list is not loaded yet, it downloads and parses the JSON
 * instead, and ParseJson then calls LoadRandomGame again. Past the counter gate, the picked game's
 * image for the current screenType is downloaded and turned into a sprite, and the popup opens.
 * The Yes, Play and No buttons are wired only while the popup is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Promotion : SingletonTemplate<Promotion> {
	private const string IOSURL = "itms-apps://itunes.apple.com/app/id";
	private const string ANDROIDURL = "market://details?id=";

	public string url = string.Empty;

	public ScreenType screenType;
	public int numCountToShow = 3;

	[HideInInspector]
	public bool isLoaded = false;
	public List<GamePromo> list = new List<GamePromo>();

	[Header("UI")]
	public CanvasGroup		popupCanvasGroup;
	public Image        	image;
	public Button       	btnPlay;
	public Button       	btnYes;
	public Button       	btnNo;

	[HideInInspector]
	public GamePromo currentGame;

	private int	m_Count = 0;

	void Awake() {
		// Starting the counter at the threshold makes the first counted call show a popup: with 3,
		// m_Count goes from 3 to 4, passes the check and resets to 0.
		m_Count = numCountToShow;
	}

	void OnEnable() {
		// The subscription lives only while the component is enabled, so each menu entry drives
		// the load-or-show flow.
		PanelMainMenu.onEnterMainMenu 	+= LoadRandomGame;
	}

	void OnDisable() {
		PanelMainMenu.onEnterMainMenu	-= LoadRandomGame;
	}

	public void LoadJson() {
		StartCoroutine(IELoadJson());	
	}

	IEnumerator IELoadJson() {
		WWW www = new WWW(url);
		yield return www;
		if(www.error == null) {
			ParseJson(www.text);
		} else {
			// isLoaded stays false on a failed request, so the next main-menu entry retries the
			// download.
			isLoaded = false;
			Debug.Log("-------------Cannot connect to server");
		}
	}

	void ParseJson(string content) {
		list.Clear();

		JSONObject jsonObject = new JSONObject (content);
		if(jsonObject != null) {
			// A false "enable" flag returns with the list already cleared and isLoaded left as it
			// was.
			bool enable = jsonObject.GetField("enable").b;
			if(!enable) {
				return;
			}
			JSONObject gameList = jsonObject.GetField("games");
			foreach(JSONObject j in gameList.list) {
				GamePromo game 				= new GamePromo();
				game.name 					= j.GetField("name").str;
				game.androidID				= j.GetField("android_id").str;
				game.iosID					= j.GetField("ios_id").str;
				game.imageLandscapeURL		= j.GetField("image_landscape").str;
				game.imagePortraitURL		= j.GetField("image_portrait").str;
				// Entries whose Android or iOS id equals either of these fixed values are left out
				// of the list.
				if(game.androidID.Equals("com.lorralin.brainphysics") || game.iosID.Equals("YOUR_IOS_APP_ID")) {
					continue;
				}
				list.Add(game);
			}

			isLoaded = true;
			Debug.Log("ParseJson " + list.Count);
			Debug.Log("ListAndroid " + ListAndroidGames().Count);
			Debug.Log("ListIOS " + ListIOSGames().Count);

			// The first show goes through the same gate, and this call counts toward m_Count.
			LoadRandomGame();

		} else {
			isLoaded = false;
			Debug.Log("-------------ParseJson error");
		}
	}
				
	public void LoadRandomGame()
	{
		if(!isLoaded) {
			LoadJson();
			return;
		}

		// After a show m_Count is 0, so with numCountToShow 3 the next two calls return and the
		// third shows again.
		m_Count++;
		if(m_Count < numCountToShow) {
			return;
		} else {
			m_Count = 0;
		}

		currentGame = RandomGame();
		if (currentGame == null) {
			return;
		}

		Debug.Log("LoadRandomGame: " + currentGame.name);
		StartCoroutine(IELoadGame(currentGame));
	}

	IEnumerator IELoadGame(GamePromo game) {
		// The sprite is built with pivot Vector2.zero, its bottom-left corner.
		string imageURL = (screenType == ScreenType.Landscape ? game.imageLandscapeURL : game.imagePortraitURL);
		WWW www = new WWW(imageURL);
		yield return www;
		// On a download error no popup appears, although currentGame already holds the picked
		// game.
		if(www.error == null) {
			Debug.Log("IELoadGame Completed");
			Texture2D tex2d = www.texture;
			image.sprite = Sprite.Create(tex2d , new Rect(0,0,tex2d.width,tex2d.height), Vector2.zero);
			PromptPopup();
		}
	}

	/// <summary>
	/// Candidates are only games whose IsAndroidAvailable returns true; the result is null when
	/// there are none.
	/// </summary>
	GamePromo RandomGame() {
		List<GamePromo> candidates = ListAndroidGames();
		if(candidates.Count > 0) {
			return candidates[Random.Range(0, candidates.Count)];
		}

		return null;
	}

	List<GamePromo> ListAndroidGames() {
		List<GamePromo> candidates = new List<GamePromo>() ;
		foreach(GamePromo candidate in list) {
			if(candidate.IsAndroidAvailable()) {
				candidates.Add(candidate);
			}
		}

		return candidates;
	}

	bool IsAndroidPlatform()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	bool IsIphonePlatform()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}
	List<GamePromo> ListIOSGames() {
		List<GamePromo> candidates = new List<GamePromo>() ;
		foreach(GamePromo candidate in list) {
			if(candidate.IsIOSAvailable()) {
				candidates.Add(candidate);
			}
		}

		return candidates;
	}

	void AddButtonListeners() {
		btnPlay.onClick.AddListener(OnClickedYes);
		btnYes.onClick.AddListener(OnClickedYes);
		btnNo.onClick.AddListener(OnClickedNo);
	}

	void RemoveButtonListener() {
		btnPlay.onClick.RemoveListener(OnClickedYes);
		btnYes.onClick.RemoveListener(OnClickedYes);
		btnNo.onClick.RemoveListener(OnClickedNo);
	}

	void OnClickedYes() {
		// currentGame was set by LoadRandomGame before this popup opened.
		Application.OpenURL(ANDROIDURL + currentGame.androidID);
		HidePopup();
	}

	void OnClickedNo() {
		HidePopup();
	}

	public void PromptPopup() {
		if(!isLoaded) {
			return;
		}
		popupCanvasGroup.gameObject.SetActive(true);
		// Listeners added here are removed in HidePopup, so showing the popup repeatedly does not
		// stack handlers.
		AddButtonListeners();
	}

	void HidePopup() {
		popupCanvasGroup.gameObject.SetActive(false);
		RemoveButtonListener();
	}
}
