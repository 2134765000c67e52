/*
 * Drives Program.Run as the example's main loop would, capturing console output to count printed
 * lines such as OpenURL calls, analytics events and errors. Tests share the static Console output
 * and PlayerPrefs, so they run one at a time. Each test gets its own temp folder; until WriteGames
 * fills it, games.json is missing and its download fails.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scene, with stubs/promo copied to a temp folder.
/// </summary>
public class ScriptTests : IDisposable {
	const string HIDDEN = "promotion: hidden, rate panel: hidden";
	/// <summary>
	/// Used with Assert.Matches as a regex, so either listed game may be the one shown.
	/// </summary>
	const string SHOWN = "promotion: (Paper Rockets|Pixel Garden) 320x160, rate panel: hidden";
	const string RATE = "promotion: hidden, rate panel: shown";
	/// <summary>
	/// The trailing slash lets file names be appended directly.
	/// </summary>
	private string m_Folder = Directory.CreateTempSubdirectory().FullName + "/";
	private StringWriter m_Output = new StringWriter();
	private ScreenType m_ScreenType = ScreenType.Landscape;
	private Program m_Program;

	public ScriptTests() {
		Console.SetOut(m_Output);
		// PlayerPrefs is static, so this key is reset in memory before each test; nothing is saved
		// to the file.
		PlayerPrefs.SetInt("NUMOFLEVELPLAYED", 0);
	}

	public void Dispose() {
		// Sends OnDisable to the Promotion component. The events in GameManager and PanelMainMenu
		// are static and outlive each Program.
		m_Program.promotion.gameObject.SetActive(false);
	}

	void WriteGames() {
		foreach(string file in Directory.GetFiles("../../../../stubs/promo")) {
			File.WriteAllBytes(m_Folder + Path.GetFileName(file), File.ReadAllBytes(file));
		}
		// Points the URLs in games.json at the temp folder's file: URI, so the stub WWW reads
		// files from disk instead of connecting.
		File.WriteAllText(m_Folder + "games.json", File.ReadAllText(m_Folder + "games.json").Replace("http://127.0.0.1:8000/", new Uri(m_Folder).ToString()));
	}

	string Run(params string[] commands) {
		// The Program is built on the first Run, so a test can change m_ScreenType before that
		// call.
		m_Program = m_Program ?? new Program(new Uri(m_Folder + "games.json").ToString(), m_ScreenType);
		return Array.ConvertAll(commands, m_Program.Run).Last();
	}

	int Count(string text) {
		// Splitting on the text leaves one more piece than it has matches. For example, "a x b x"
		// split on "x" gives three pieces, so the count is 2.
		return m_Output.ToString().Split(text).Length - 1;
	}

	[Fact]
	public void MenuShowsABannerAndYesOpensItsStorePage() {
		WriteGames();
		Assert.Matches(SHOWN, Run("menu"));
		Assert.Equal(HIDDEN, Run("yes"));
		Assert.Equal(1, Count("OpenURL market://details?id=" + m_Program.promotion.currentGame.androidID + "\n"));
	}

	[Fact]
	public void BannerReturnsOnEveryThirdEntryOnlyForPlainGames() {
		WriteGames();
		Run("menu");
		for(int i = 0; i < 10; i++) {
			// After "no", the next two entries show nothing and the third shows a banner again,
			// ten times over.
			Assert.Equal(HIDDEN, Run("no", "menu", "menu"));
			Assert.Matches(SHOWN, Run("menu"));
		}
		Run("play");
		// Only "play" opened a URL in all those entries.
		Assert.Equal(1, Count("OpenURL"));
	}

	[Fact]
	public void PortraitShowsThePortraitBanner() {
		WriteGames();
		m_ScreenType = ScreenType.Portrait;
		Assert.Contains(" 160x320,", Run("menu"));
	}

	[Fact]
	public void FailedDownloadShowsNothingAndTheNextEntryRetries() {
		Assert.Equal(HIDDEN, Run("menu"));
		Assert.Equal(1, Count("Cannot connect to server"));
		WriteGames();
		// With every "true" in games.json turned to "false", the entry shows nothing. Rewriting
		// the file lets the following entry show a banner, so each entry reloads.
		File.WriteAllText(m_Folder + "games.json", File.ReadAllText(m_Folder + "games.json").Replace("true", "false"));
		Assert.Equal(HIDDEN, Run("menu"));
		WriteGames();
		Assert.Matches(SHOWN, Run("menu"));
	}

	[Fact]
	public void RateIsAskedAfterThreeLevelsAndYesEndsIt() {
		Run("level", "level");
		Dispose();
		// A new Program after two levels still shows the panel on the third, because the count
		// lives in PlayerPrefs rather than in the scene.
		m_Program = null;
		Assert.Equal(RATE, Run("level"));
		Assert.Equal(HIDDEN, Run("rate"));
		Assert.Equal(1, Count("OpenURL market://details?id="));
		Assert.Equal(1, Count("answer, YES"));
		Assert.Equal(HIDDEN, Run(Enumerable.Repeat("level", 20).ToArray()));
	}

	[Fact]
	public void LaterAsksAgainAfterThreeLevelsAndNeverAfterTwelve() {
		Run("level", "level", "level", "later");
		Assert.Equal(1, Count("answer, LATER"));
		Assert.Equal(HIDDEN, Run("level", "level"));
		Assert.Equal(RATE, Run("level"));
		Run("never");
		Assert.Equal(1, Count("answer, NEVER"));
		// After "never", eleven more levels keep the panel hidden and the twelfth shows it.
		Assert.Equal(HIDDEN, Run(Enumerable.Repeat("level", 11).ToArray()));
		Assert.Equal(RATE, Run("level"));
	}
}
