// The start: does Unity's part for the game scene of one level, and no more. It builds the objects that
// GameManager's fields point to (blank placeholders for art), runs the frames and reads the player's steps,
// one a line: `wait SECONDS`, a public method of GameManager (a button), or a public bool field to set.
// Usage: dotnet run --project example -- LEVEL VEHICLE   (LEVEL L1..L10, VEHICLE 0 or 1)
using System;
using System.Globalization;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const float FrameTime = 1f / 64;
	static GameObject[] watched;

	static GameObject Make (string name, bool active = true, Transform parent = null)
	{
		var made = new GameObject (name);
		made.SetActive (active);
		if (parent != null)
			made.transform.SetParent (parent);
		return made;
	}

	static GameObject[] Make (string name, int count, Transform parent = null) =>
		Enumerable.Range (0, count).Select (i => Make (name + " " + i, true, parent)).ToArray ();

	// Loads the level's scene as the level-select and vehicle screens leave it, and runs its first frame.
	public static GameManager Load (string level, int vehicle)
	{
		MadLevelManager.MadLevel.arguments = MadLevelManager.MadLevel.currentLevelName = level;
		gameplay.count = vehicle;
		Frames.NewScene ();
		var manager = Make ("GameManager");
		manager.AddComponent<AudioSource> ();
		var gm = manager.AddComponent<GameManager> ();
		gm.buttonsound = new AudioClip { name = "click" };
		gm.fill_img = Make ("fill").AddComponent<Image> ();
		gm.fillbar = Make ("fill bar").AddComponent<Image> ();
		gm.timeimage = Make ("timer").AddComponent<Image> ();
		gm.instructiontext = Make ("instruction text").AddComponent<Text> ();
		gm.pausebutton = Make ("pause button").AddComponent<Button> ();
		gm.successpanel = Make ("success panel");
		gm.failedpanel = Make ("failed panel");
		gm.pausepanel = Make ("pause panel");
		gm.skippanel = Make ("skip panel", false);
		gm.insrtuctionpanel = Make ("instruction panel");
		gm.rateUspanel = Make ("rate us panel");
		gm.taturial_panel = Make ("tutorial panel", false);
		gm.fade = Make ("fade");
		gm.fade.AddComponent<CanvasGroup> ();
		gm.fader = Make ("fader", false);
		gm.finishline = Make ("finish line");
		gm.boatcanvas = Make ("boat canvas").AddComponent<Canvas> ();
		Make ("hud button", 9, Make ("hud", 4, gm.boatcanvas.transform) [3].transform);
		gm.maincamera = Make ("main camera").AddComponent<Camera> ();
		gm.maincamera.gameObject.AddComponent<BikeCamera> ();
		gm.cutcam = Make ("intro camera", false);
		gm.cutcam_end = Make ("end camera", false);
		gm.rotatingcamera = Make ("rotating camera", 2);
		gm.map = Make ("map");
		gm.map.AddComponent<MapCanvasController> ();
		gm.player = Make ("vehicle", 2);
		gm.c_players = Make ("intro figure", 2);
		gm.c_players_end = Make ("end figure", 2);
		for (int i = 0; i < 2; i++) {
			gm.player [i].AddComponent<QuadBike> ();
			gm.c_players [i].AddComponent<Animator> ();
			gm.c_players_end [i].AddComponent<Animator> ();
		}
		gm.levels = Make ("level", 10);
		foreach (var part in gm.levels)
			Make (part.name + " part", 4, part.transform);
		gm.positionarray = Make ("start point", 10).Select (point => point.transform).ToArray ();
		for (int i = 0; i < 10; i++) {
			gm.positionarray [i].position = new Vector3 (100 * i, 0, 20);
		}
		gm.instruction = Enumerable.Range (1, 10).Select (i => "Level " + i + ": reach the finish line in time.").ToArray ();
		watched = new[] { gm.successpanel, gm.failedpanel, gm.pausepanel, gm.skippanel, gm.insrtuctionpanel, gm.rateUspanel,
			gm.taturial_panel, gm.fade, gm.fader, gm.maincamera.gameObject, gm.cutcam, gm.cutcam_end }.Concat (gm.rotatingcamera).ToArray ();
		Frames.Step (FrameTime);
		return gm;
	}

	public static void Wait (float seconds)
	{
		for (float run = 0; run < seconds; run += FrameTime)
			Frames.Step (FrameTime);
	}

	// What the player would see: the active panels and cameras, the time scale, the score, and any scene or URL asked for.
	static string Status ()
	{
		var line = "[" + string.Join (", ", watched.Where (o => o.activeSelf).Select (o => o.name)) + "] time scale " + Time.timeScale
			+ ", TotalScore " + PlayerPrefs.GetInt ("TotalScore");
		if (SceneManager.askedName != null || SceneManager.askedIndex >= 0)
			line += ", scene " + (SceneManager.askedName ?? "#" + SceneManager.askedIndex);
		if (Application.openedURL != null)
			line += ", opened " + Application.openedURL;
		Application.openedURL = null;
		return line;
	}

	static void Main (string[] args)
	{
		var gm = Load (args [0], int.Parse (args [1]));
		Console.WriteLine (Status ());
		for (string line; (line = Console.ReadLine ()) != null;) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			var method = words.Length == 1 ? typeof(GameManager).GetMethod (words [0]) : null;
			var field = words.Length == 1 ? typeof(GameManager).GetField (words [0]) : null;
			if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
				Wait (seconds);
			else if (method?.DeclaringType == typeof(GameManager) && method.GetParameters ().Length == 0)
				method.Invoke (gm, null);
			else if (field?.FieldType == typeof(bool) && !field.IsStatic)
				field.SetValue (gm, true);
			else {
				Console.WriteLine ("unknown: " + line);
				continue;
			}
			Frames.Step (FrameTime);
			Console.WriteLine (Status ());
			if (SceneManager.askedName != null)
				return;
			if (SceneManager.askedIndex == Application.loadedLevel) {
				gm = Load (args [0], gameplay.count);
				Console.WriteLine (Status ());
			}
		}
	}
}
