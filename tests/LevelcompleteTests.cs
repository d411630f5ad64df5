/*
 * Drives the level-complete screen as the example does and checks its effects: stored PlayerPrefs,
 * where each element ends up on screen, the labels in GUI.drawn, and the plug-in and engine calls
 * that the stubs print. Said captures that printed output, so a test can check which calls were
 * made and in what order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts and the stand-in engine keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelcompleteTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. Clearing the
	/// prefs file and the static levelscore stops totals from an earlier test or run from adding
	/// into this one.
	/// </summary>
	public LevelcompleteTests() {
		PlayerPrefs.DeleteAll();
		Levelcomplete.levelscore = 0;
	}

	// What the scripts and stand-ins said while the action ran.
	public static string Said(Action action) {
		var before = Console.Out;
		var said = new StringWriter();
		Console.SetOut(said);
		// The finally puts the console back even when the action throws, so a failing test does
		// not leave later output captured.
		try { action(); } finally { Console.SetOut(before); }
		return said.ToString();
	}

	// Completes a level, lets the screen settle, then taps the given buttons.
	static string Complete(int level, float seconds, int goods, params string[] taps) => Said(() => {
		Example.LevelComplete(level, seconds, goods);
		Example.Run(3);
		foreach (var tap in taps) Example.Tap(tap);
	});

	static Rect ScreenRect(string name) => GameObject.Find(name).guiTexture.GetScreenRect();

	// To a tenth of a pixel, as Rect prints.
	static void AssertRect(Rect expected, string name) => Assert.Equal(expected.ToString(), ScreenRect(name).ToString());

	[Fact]
	public void Scoring_adds_the_run_and_its_goods_to_the_stored_score_each_time() {
		Complete(2, 25, 3);
		// The second identical completion doubles the total, which shows the score is added to the
		// stored value and not overwritten. Completing level 2 stores 3 as LevelsUnlocked.
		Assert.Equal(1300, PlayerPrefs.GetInt(gameEnum.Score));
		Assert.Equal(3, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Complete(2, 25, 3);
		Assert.Equal(2600, PlayerPrefs.GetInt(gameEnum.Score));
	}

	[Theory]
	[InlineData(25, 1000, "medalgold")]
	[InlineData(60, 400, "medalsilver")]
	[InlineData(150, 200, "medalbronze")]
	[InlineData(30, 400, "medalsilver")]
	public void Medal_bands_give_their_score_and_slide_in_their_medal_alone(float seconds, int score, string medal) {
		Complete(1, seconds, 0);
		Assert.Equal(score, PlayerPrefs.GetInt(gameEnum.Score));
		foreach (var name in new[] { "medalbronze", "medalsilver", "medalgold" })
			Assert.Equal(name == medal, ScreenRect(name).x < Screen.width);
	}

	[Fact]
	public void Unlocked_levels_only_grow() {
		Complete(5, 25, 0);
		Complete(2, 25, 0);
		// Level 5 stores 6. The later level 2 would give only 3, but it does not lower the stored
		// value.
		Assert.Equal(6, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
	}

	[Fact]
	public void Layout_sizes_each_element_from_the_reference_screen_and_slides_it_to_its_place() {
		Example.LevelComplete(1, 25, 0);
		Example.Run(0.5f);
		Assert.True(ScreenRect("nextlevel").x > Screen.width);
		Example.Run(2.5f);
		AssertRect(new Rect(0, 0, 1280, 480), "BG");
		// AssertRect compares the printed forms, so any float difference smaller than the one
		// decimal Rect prints still passes.
		AssertRect(new Rect(0.77f * 1280, 0.52f * 480, 100, 50), "nextlevel");
		AssertRect(new Rect(0.28f * 1280, 0.75f * 480, 560, 80), "title");
		AssertRect(new Rect(0.82f * 1280, 0.64f * 480, 100, 50), "hct2");

		Example.LevelComplete(1, 25, 0);
		Screen.width = 1920;
		Screen.height = 960;
		Example.Run(3);
		AssertRect(new Rect(0, 0, 1920, 960), "BG");
		// On the 1920x960 screen, home's 100x50 reference size scales by each axis apart: 100 ×
		// 1920/1280 = 150 wide and 50 × 960/480 = 100 high.
		AssertRect(new Rect(0.77f * 1920, 0.28f * 960, 150, 100), "home");
	}

	[Fact]
	public void Completion_rewards_achievements_submits_the_total_and_shows_the_ads_after_start() {
		PlayerPrefs.SetInt(gameEnum.Score, 1000);
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 4);
		var said = Complete(1, 25, 0);
		// ACH_1 for the level, then the catch-up of ACH_2 and ACH_3 that the stored progress has earned.
		string[] expected = { "UnlockAchievement(ACH_1)", "UnlockAchievement(ACH_2)", "UnlockAchievement(ACH_3)", "SubmitScore(2000)", "ShowAd(LEVEL_COMPLETE)", "ShowPopupAd(LEVEL_COMPLETE)" };
		var at = expected.Select(call => said.IndexOf(call)).ToArray();
		Assert.DoesNotContain(-1, at);
		// IndexOf finds the first occurrence of each call. The positions must already be in
		// ascending order, so this checks the order of the calls as well as their presence.
		Assert.Equal(at.OrderBy(i => i), at);
		Assert.DoesNotContain("ACH_4", said);
	}

	[Fact]
	public void The_rate_popup_comes_after_levels_3_5_and_8_only() {
		var rated = Enumerable.Range(1, 10).Where(level => Complete(level, 25, 0).Contains("ShowRatePopup"));
		Assert.Equal(new[] { 3, 5, 8 }, rated);
	}

	[Fact]
	public void Score_labels_show_after_two_seconds() {
		Example.LevelComplete(1, 60, 2);
		Example.Run(1.5f);
		// After 1.5 s nothing has been drawn; after 2.5 s the labels are there. Trim drops the
		// padding in their text.
		Assert.Empty(GUI.drawn);
		Example.Run(1);
		var labels = GUI.drawn.Select(d => d.text.Trim()).ToArray();
		Assert.Equal(new[] { "Level Score   :", "Time Bonus   :", "Goods Bonus :", "Total Score    :", "200", "200", "200", "600" }, labels);
	}

	[Theory]
	[InlineData("home", "Application.LoadLevel(menu)")]
	[InlineData("fb", "BribeviaAdsManager.Share()")]
	[InlineData("Whatsapp", "BribeviaAdsManager.WhatsappShare(I am Playing this game .., http://share.example/hill/wa/)")]
	[InlineData("hct2", "Application.OpenURL(market://details?id=com.example.cargogame2)")]
	[InlineData("lBorad", "BribeviaPGS.ShowLeaderBoard()")]
	[InlineData("Achievements", "BribeviaPGS.ShowAchievements()")]
	public void Each_button_does_its_own_job(string button, string call) {
		Example.LevelComplete(1, 25, 0);
		Example.Run(3);
		var said = Said(() => Example.Tap(button));
		// Only the last printed line is compared, so anything else the tap logs before it does not
		// matter.
		Assert.Equal(call, said.Trim().Split('\n').Last());
	}

	[Fact]
	public void Retry_resets_the_current_level_and_loads_it_through_loading() {
		Complete(4, 25, 0, "retry");
		// Index 3 of each table holds level 4.
		Assert.Equal((selectlevel.maxgoods[3], selectlevel.kkmaxtimearr[3]), (selectlevel.goodscount, selectlevel.kkmaxtime));
		Assert.Equal(("LEVEL4", "Loading"), (Loading.levelName, Application.loadedLevelName));
	}

	[Fact]
	public void Next_level_chooses_the_next_level_and_the_car_drives_it() {
		Complete(4, 25, 0, "nextlevel");
		Assert.Equal((selectlevel.maxgoods[4], selectlevel.kkmaxtimearr[4]), (selectlevel.goodscount, selectlevel.kkmaxtime));
		Assert.Equal((5, "LEVEL5", "LEVEL5", "factspage"), (selectlevel.kkcurrentlevel, selectlevel.kklevelname, Loading.levelName, Application.loadedLevelName));
		Assert.Equal(5, JControlledCar.currentlevel);
	}

	[Fact]
	public void Taps_under_the_more_games_overlay_or_on_no_button_do_nothing() {
		Example.LevelComplete(1, 25, 0);
		Example.Run(3);
		BribeviaAdsManager.Instance.IsMoreGamesShowing = true;
		// An empty capture means the tap under the overlay caused no call at all.
		Assert.Equal("", Said(() => Example.Tap("home")));
		BribeviaAdsManager.Instance.IsMoreGamesShowing = false;
		Assert.Equal("", Said(() => Example.Tap("640,470")));
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void The_google_button_shows_the_signed_in_icon_once_signed_in() {
		var screen = Example.LevelComplete(1, 25, 0);
		Example.Run(1);
		Assert.Equal("google", GameObject.Find("google").guiTexture.texture.name);
		GSConfig.isSignG = true;
		// Run(0.1f) steps 0.1/0.05 = 2 frames, enough for the screen to swap in the signed-in
		// texture.
		Example.Run(0.1f);
		Assert.Same(screen.GsignedIn, GameObject.Find("google").guiTexture.texture);

		screen = Example.LevelComplete(1, 25, 0);
		Example.Run(1);
		// No frame is stepped after the message, so the texture swap and isSignG must follow from
		// the message handler itself.
		screen.gameObject.SendMessage("authenticationSucceededEvent", "player");
		Assert.Same(screen.GsignedIn, GameObject.Find("google").guiTexture.texture);
		Assert.True(GSConfig.isSignG);
	}
}
