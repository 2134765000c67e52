/*
 * Builds a scene with an inactive promotion popup and rate panel, whose buttons are registered by
 * name, plus an analytics object and a hidden main menu. It then reads commands until input ends,
 * printing the popup's and panel's state after each. "menu" re-enables the menu, "level" calls
 * GameManager.LevelComplete, and a button name invokes that button's onClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: builds the scene, then runs a command a line. Arguments: url [Landscape|Portrait].
/// </summary>
public class Program {
	public Promotion promotion;
	public RateUsManager rateUs;
	private GameObject m_MainMenu = new GameObject("MainMenu");
	private GameManager m_GameManager = new GameObject("GameManager").AddComponent<GameManager>();
	private Dictionary<string, Button> m_Buttons = new Dictionary<string, Button>();

	public static void Main(string[] args) {
		// args[0] is required. A second argument must be exactly Landscape or Portrait: this
		// Enum.Parse overload is case-sensitive and throws on anything else.
		Program program = new Program(args[0], args.Length > 1 ? Enum.Parse<ScreenType>(args[1]) : ScreenType.Landscape);
		string command;
		while((command = Console.ReadLine()) != null) {
			Console.WriteLine(program.Run(command.Trim()));
		}
	}

	public Program(string url, ScreenType screenType) {
		// The popup is deactivated before its components are added, so none of them is enabled on
		// creation; the rate panel below does the same.
		GameObject popup = new GameObject("PromotionPopup");
		popup.SetActive(false);
		promotion = new GameObject("Promotion").AddComponent<Promotion>();
		promotion.url = url;
		promotion.screenType = screenType;
		promotion.popupCanvasGroup = popup.AddComponent<CanvasGroup>();
		promotion.image = popup.AddComponent<Image>();
		promotion.btnPlay = AddButton(popup, "play");
		promotion.btnYes = AddButton(popup, "yes");
		promotion.btnNo = AddButton(popup, "no");

		GameObject panelRate = new GameObject("RatePanel");
		panelRate.SetActive(false);
		panelRate.AddComponent<CanvasGroup>();
		rateUs = panelRate.AddComponent<RateUsManager>();
		rateUs.panelRate = panelRate;
		rateUs.uiMove = panelRate.AddComponent<UIObjectMove>();
		rateUs.btnYes = AddButton(panelRate, "rate");
		rateUs.btnLater = AddButton(panelRate, "later");
		rateUs.btnNever = AddButton(panelRate, "never");

		new GameObject("FBAnalytics").AddComponent<FBAnalytics>();
		m_MainMenu.SetActive(false);
		m_MainMenu.AddComponent<PanelMainMenu>();
	}

	Button AddButton(GameObject panel, string name) {
		// Registers the button under its command name. A repeated name would replace the earlier
		// entry.
		return m_Buttons[name] = panel.AddComponent<Button>();
	}

	public string Run(string command) {
		if(command == "menu") {
			// Deactivating first means the next line enables PanelMainMenu on every "menu"
			// command, even when the menu is already shown.
			m_MainMenu.SetActive(false);
			m_MainMenu.SetActive(true);
		} else if(command == "level") {
			m_GameManager.LevelComplete();
		} else if(m_Buttons.ContainsKey(command)) {
			m_Buttons[command].onClick.Invoke();
		}
		// The banner is read only while the popup object is active, and its size comes from the
		// sprite's texture. Example output: "promotion: Paper Rockets 320x160, rate panel:
		// hidden".
		Texture2D banner = promotion.popupCanvasGroup.gameObject.activeSelf ? promotion.image.sprite.texture : null;
		return "promotion: " + (banner == null ? "hidden" : promotion.currentGame.name + " " + banner.width + "x" + banner.height)
			+ ", rate panel: " + (rateUs.gameObject.activeSelf ? "shown" : "hidden");
	}
}
