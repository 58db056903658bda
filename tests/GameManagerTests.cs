// One test a job of GameManager, then the level branches; each builds the level with the example's Host.
// All in one class, so xunit runs them one after another: the engine, the game and PlayerPrefs hold static state.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests
{
	/// <summary>
	/// xunit builds a new instance for each test, so each test gets its own writer; the ad test
	/// reads the stubs' console lines from it.
	/// </summary>
	readonly StringWriter console = new StringWriter ();

	/// <summary>
	/// Clears static state left by earlier tests: saved prefs, such as the tutorial flag and
	/// TotalScore, and skip_count, which must be zero so that the skip test's second loss is the
	/// one that offers the skip.
	/// </summary>
	public GameManagerTests ()
	{
		PlayerPrefs.DeleteAll ();
		GameManager.skip_count = 0;
		Console.SetOut (console);
	}

	/// <summary>
	/// Loads with the tutorial flag set, waits 5 s, past the instructions that open about 4.5 s in,
	/// then presses start.
	/// </summary>
	static GameManager Play (string level, int vehicle)
	{
		PlayerPrefs.SetInt ("taturials", 1);
		var gm = Host.Load (level, vehicle);
		Host.Wait (5);
		gm.StartOk ();
		return gm;
	}

	/// <summary>
	/// Level Ln uses index n-1, so L4 gives start point 3 at (300, 0, 20) and the fourth
	/// instruction; vehicle 1 is the one shown.
	/// </summary>
	[Theory]
	[InlineData ("L4", 3)]
	[InlineData ("L8", 7)]
	public void LevelStartPlacesTheChosenVehicleAndOpensTheInstructionsAfterTheIntro (string level, int index)
	{
		PlayerPrefs.SetInt ("taturials", 1);
		var gm = Host.Load (level, 1);
		Assert.Equal (new[] { false, true }, gm.player.Select (p => p.activeSelf));
		Assert.Equal (gm.positionarray [index].position, gm.player [1].transform.position);
		Assert.Same (gm.player [1].transform, gm.maincamera.GetComponent<BikeCamera> ().target);
		Assert.Same (gm.player [1].transform, gm.map.GetComponent<MapCanvasController> ().playerTransform);
		Assert.Equal (new[] { false, true }, gm.c_players.Select (p => p.activeSelf));
		Assert.True (gm.c_players [1].GetComponent<Animator> ().GetBool ("walk"));
		Assert.Equal (new[] { index }, Enumerable.Range (0, 10).Where (i => gm.levels [i].activeSelf));
		Assert.Equal (200f, gm.time);
		Assert.Equal (gm.instruction [index], gm.instructiontext.text);
		Assert.False (gm.successpanel.activeSelf || gm.failedpanel.activeSelf || gm.pausepanel.activeSelf || gm.boatcanvas.enabled);
		// Host.Load already ran one 1/64 s frame, and Wait(4.4) runs 282 more, about 4.42 s in
		// all; the next 13 frames bring it to about 4.63 s, so the instructions open between the
		// two checks.
		Host.Wait (4.4f);
		Assert.False (gm.insrtuctionpanel.activeSelf);
		Host.Wait (0.2f);
		Assert.True (gm.insrtuctionpanel.activeSelf);
	}

	[Fact]
	public void TutorialComesTheFirstTimeOnlyThenTheInstructions ()
	{
		var gm = Host.Load ("L1", 0);
		Host.Wait (5);
		Assert.True (gm.taturial_panel.activeSelf);
		Assert.False (gm.insrtuctionpanel.activeSelf);
		gm.tatok ();
		Assert.False (gm.taturial_panel.activeSelf);
		Assert.True (gm.insrtuctionpanel.activeSelf);
		gm = Host.Load ("L2", 0);
		Host.Wait (5);
		Assert.False (gm.taturial_panel.activeSelf);
		Assert.True (gm.insrtuctionpanel.activeSelf);
	}

	[Fact]
	public void StartOkBeginsPlay ()
	{
		var gm = Play ("L3", 0);
		Assert.False (gm.insrtuctionpanel.activeSelf);
		Assert.True (gm.pausebutton.gameObject.activeSelf && gm.timeimage.gameObject.activeSelf && gm.boatcanvas.enabled && gm.timestart);
		// Host gave the boat canvas four children and gave the fourth one nine buttons, so this is
		// the ninth button.
		Assert.True (gm.boatcanvas.transform.GetChild (3).GetChild (8).gameObject.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt ()
	{
		var gm = Play ("L3", 0);
		gm.Pausebutton ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (gm.pausepanel.activeSelf);
		gm.Resume ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (gm.pausepanel.activeSelf);
		Assert.True (gm.boatcanvas.enabled);
	}

	[Fact]
	public void WinShowsTheEndCutSceneThenTheSuccessPanelAfterSixSeconds ()
	{
		var gm = Play ("L3", 1);
		gm.success ();
		Assert.True (gm.rotatingcamera [1].activeSelf);
		// Wait(5.9) runs 378 frames, about 5.91 s, which is short of 6 s; 13 more frames pass it,
		// so the success panel comes in between.
		Host.Wait (5.9f);
		Assert.True (gm.cutcam_end.activeSelf && gm.c_players_end [1].activeSelf);
		Assert.False (gm.successpanel.activeSelf);
		Host.Wait (0.2f);
		Assert.True (gm.successpanel.activeSelf);
		Assert.Equal (500, PlayerPrefs.GetInt ("TotalScore"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void SecondLossOffersASkip (bool skip)
	{
		var gm = Play ("L5", 0);
		// The game acts on the flag during a frame, so one step must pass before the failed panel
		// shows.
		gm.levelfail = true;
		Frames.Step (Host.FrameTime);
		Assert.True (gm.failedpanel.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		gm.Restart ();
		// This is the same level played again after Restart, and this second loss shows the skip
		// panel instead of the failed one.
		gm = Play ("L5", 0);
		gm.levelfail = true;
		Frames.Step (Host.FrameTime);
		Assert.True (gm.skippanel.activeSelf);
		Assert.False (gm.failedpanel.activeSelf);
		if (skip)
			gm.skipyes ();
		else
			gm.skipno ();
		Assert.False (gm.skippanel.activeSelf);
		Assert.Equal (skip, gm.successpanel.activeSelf);
		Assert.Equal (!skip, gm.failedpanel.activeSelf);
	}

	[Fact]
	public void LeavingAsksForTheRightScene ()
	{
		var gm = Host.Load ("L6", 0);
		gm.Restart ();
		// Restart asks for the index of the running scene, and Host.Main treats that as a reload
		// of the level.
		Assert.Equal (Application.loadedLevel, SceneManager.askedIndex);
		// Each exit runs on a newly loaded level, whose NewScene clears the asked scene;
		// completion stays 0 through MainMenu and Temporary and becomes 1 only after Success.
		foreach (var (leave, scene) in new (Action<GameManager>, string)[] { (g => g.MainMenu (), "MainMenue"), (g => g.Temporary (), "Madlevel"), (g => g.Success (), "Madlevel") }) {
			Assert.Equal (0, PlayerPrefs.GetInt ("MadLevel.completed.L6"));
			leave (Host.Load ("L6", 0));
			Assert.Equal (scene, SceneManager.askedName);
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("MadLevel.completed.L6"));
	}

	[Fact]
	public void RateUsOpensTheMarketPage ()
	{
		Host.Load ("L7", 0).Rateus ();
		Assert.Equal ("market://details?id=" + Adpack.PACKAGE_NAME, Application.openedURL);
	}

	[Fact]
	public void FadeRisesAndFallsAndGivesTheBoatCanvasBack ()
	{
		var gm = Play ("L3", 0);
		var fade = gm.fade.GetComponent<CanvasGroup> ();
		gm.callcortine ();
		float highest = 0;
		// 8 * 64 frames make 8 s, and on every frame the boat canvas must be disabled exactly
		// while the fade object is active.
		for (int frame = 0; frame < 8 * 64; frame++) {
			Frames.Step (Host.FrameTime);
			highest = Math.Max (highest, fade.alpha);
			Assert.Equal (!gm.fade.activeSelf, gm.boatcanvas.enabled);
		}
		// Alpha reached 1 on the way and ended at 0, with the fade object off.
		Assert.Equal (1f, highest);
		Assert.Equal (0f, fade.alpha);
		Assert.False (gm.fade.activeSelf);
	}

	[Fact]
	public void AdsAndButtonSoundsReachTheStandIns ()
	{
		// Loading alone shows the banner and the StartApp splash.
		var gm = Host.Load ("L1", 0);
		Assert.Contains ("AdMob: shows banner defaultBanner", console.ToString ());
		Assert.Contains ("StartApp: shows the splash", console.ToString ());
		Host.Wait (5);
		gm.tatok ();
		gm.StartOk ();
		// Starting shows the interstitial before the click sound, so the sound is the last line.
		Assert.EndsWith ("AdMob: shows the interstitial\nAudioSource: plays click\n", console.ToString ());
		gm.success ();
		Host.Wait (2);
		Assert.EndsWith ("Unity Ads: shows a video\n", console.ToString ());
		// A win on L1 ends with a Unity Ads video, and a win on L3 with a StartApp ad.
		gm = Play ("L3", 0);
		gm.success ();
		Host.Wait (2);
		Assert.EndsWith ("StartApp: loads an ad\nStartApp: shows an ad\n", console.ToString ());
	}

	[Theory]
	[InlineData ("L1", 0, false)]
	[InlineData ("L2", 1, false)]
	[InlineData ("L3", 2, true)]
	public void OnlyL1AndL2TurnTheirLevelsLaterChildrenOff (string level, int index, bool on)
	{
		// Host made four parts for each level; L1 and L2 turn parts 2 and 3 off, L3 leaves them
		// on, and part 1 stays on in all three.
		var parts = Host.Load (level, 0).levels [index].transform;
		Assert.True (parts.GetChild (1).gameObject.activeSelf);
		Assert.Equal (on, parts.GetChild (2).gameObject.activeSelf);
		Assert.Equal (on, parts.GetChild (3).gameObject.activeSelf);
	}

	[Fact]
	public void LevelsEightToTenEndWithoutTheEndCutScene ()
	{
		var gm = Play ("L9", 0);
		gm.success ();
		// By 6.1 s the success panel shows, while the end camera and the end figure stay off.
		Host.Wait (6.1f);
		Assert.True (gm.successpanel.activeSelf);
		Assert.False (gm.cutcam_end.activeSelf || gm.c_players_end [0].activeSelf);
	}
}
