using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
	public bool levelfail;
	public Image fill_img;
	public bool levelup;
	public Image fillbar;
	public AudioClip buttonsound;

	public GameObject successpanel;
	public GameObject failedpanel;
	public GameObject pausepanel;
	public GameObject skippanel;
	public GameObject insrtuctionpanel;
	public GameObject rateUspanel;
	public GameObject taturial_panel;
	public Text instructiontext;
	public Button pausebutton;
	public int score;
	public Text scoretext;
	public Camera maincamera;
	public GameObject[] rotatingcamera;
	public Transform[] positionarray;
	public GameObject[] levels;
	public GameObject[] parkinglight;
	public string[] instruction;
	public GameObject[] player;
	public float time;
	public Image timeimage;
	public Text timetext;
	public int gamelevel;
	public bool timestart;
	public GameObject ring;
	public GameObject[] ringposition;
	public bool childrenanim;
	public GameObject finishline;
	public GameObject girl;
	public GameObject women;
	public GameObject boy;
	public GameObject man;
	public Canvas boatcanvas;
	public Transform rescue;
	public GameObject fade;
	public GameObject children;
	public Transform[] childrenposition;
	public static int skip_count;
	public bool b_fail;
	public bool b_success;
	private int taturials;
	public GameObject map;
	public GameObject cutcam;
	public GameObject[] c_players;
	public GameObject cutcam_end;
	public GameObject[] c_players_end;
	public GameObject fader;

	void Start ()
	{
		b_fail = false;
		b_success = false;
		fill_img.fillAmount = 0;
		successpanel.SetActive (false);
		failedpanel.SetActive (false);
		pausepanel.SetActive (false);
		pausebutton.gameObject.SetActive (false);
		insrtuctionpanel.gameObject.SetActive (false);
		rateUspanel.gameObject.SetActive (false);
		timeimage.gameObject.SetActive (false);
		boatcanvas.enabled = false;
		StartCoroutine (cutseen ());
		childrenanim = false;
		fade.gameObject.SetActive (false);
		Time.timeScale = 1;
		maincamera.GetComponent<BikeCamera> ().target = player [gameplay.count].transform;
		maincamera.GetComponent<BikeCamera> ().cameraSwitchView = player [gameplay.count].GetComponent<QuadBike> ().cameraSwitchView_dummy;
		map.GetComponent<MapCanvasController> ().playerTransform = player [gameplay.count].transform;

		foreach (GameObject pl in player) {
			pl.gameObject.SetActive (false);
		}
		foreach (GameObject pl in c_players) {
			pl.gameObject.SetActive (false);
		}
		c_players [gameplay.count].gameObject.SetActive (true);
		c_players [gameplay.count].GetComponent<Animator> ().SetBool ("walk", true);

		foreach(GameObject k in c_players_end) {

			k.gameObject.SetActive(false);

		}

		foreach (GameObject cam in rotatingcamera) {
			cam.gameObject.SetActive (false);

		}
		player [gameplay.count].SetActive (true);


		foreach (GameObject LEVEL in levels) {
			LEVEL.gameObject.SetActive (false);

		}

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				StartApp.StartAppWrapper.init ();
				admob.Admob.Instance ().removeBanner ("defaultBanner");
				StartApp.StartAppWrapper.loadAd ();
				admob.Admob.Instance ().setTesting(false);
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
				admob.Admob.Instance ().initAdmob (Adpack.AD_MOB_ID, Adpack.AD_MOB_INTERSTITIAL_ID);
				admob.Admob.Instance ().loadInterstitial();
				admob.Admob.Instance ().showBannerRelative (admob.AdSize.SmartBanner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
				StartApp.StartAppWrapper.showSplash ();
			}
		}
		#endif
			
		if (MadLevelManager.MadLevel.arguments == "L1") {
			gamelevel = 0;
			time = 100f;
			player [gameplay.count].transform.position = positionarray [0].position;
			player [gameplay.count].transform.rotation = positionarray [0].rotation;
			levels [0].gameObject.SetActive (true);

			levels [gamelevel].gameObject.SetActive (true);
			for (int i = 2; i < levels[gamelevel].transform.childCount; i++) {
				levels [gamelevel].transform.GetChild (i).gameObject.SetActive (false);
			}
				
			instructiontext.text = instruction [0];

		}

		if (MadLevelManager.MadLevel.arguments == "L2") {
			gamelevel = 1;
			time = 150f;
			player [gameplay.count].transform.position = positionarray [1].position;
			player [gameplay.count].transform.rotation = positionarray [1].rotation;
			levels [1].gameObject.SetActive (true);
			instructiontext.text = instruction [1];
			for (int i = 2; i < levels[gamelevel].transform.childCount; i++) {
				levels [gamelevel].transform.GetChild (i).gameObject.SetActive (false);
			}
		}

		if (MadLevelManager.MadLevel.arguments == "L3") {
			gamelevel = 2;
			time = 150f;
			player [gameplay.count].transform.position = positionarray [2].position;
			player [gameplay.count].transform.rotation = positionarray [2].rotation;
			levels [2].gameObject.SetActive (true);
			instructiontext.text = instruction [2];
		}

		if (MadLevelManager.MadLevel.arguments == "L4") {
			gamelevel = 3;
			time = 200f;
			print (levels[3].transform.childCount);
			player [gameplay.count].transform.position = positionarray [3].position;
			player [gameplay.count].transform.rotation = positionarray [3].rotation;
			levels [3].gameObject.SetActive (true);
			instructiontext.text = instruction [3];
			print (levels[gamelevel].transform.childCount);
		}

		if (MadLevelManager.MadLevel.arguments == "L5") {
			gamelevel = 4;
			time = 240f;
			player [gameplay.count].transform.position = positionarray [4].position;
			player [gameplay.count].transform.rotation = positionarray [4].rotation;
			levels [4].gameObject.SetActive (true);
			instructiontext.text = instruction [4];
			print (levels[gamelevel].transform.childCount);
			print ("Child: Of5");
		}

		if (MadLevelManager.MadLevel.arguments == "L6") {
			gamelevel = 5;
			time = 240f;
			player [gameplay.count].transform.position = positionarray [5].position;
			player [gameplay.count].transform.rotation = positionarray [5].rotation;
			levels [5].gameObject.SetActive (true);
			instructiontext.text = instruction [5];
			print (levels[gamelevel].transform.childCount);
			print ("Child: Of6");
		}

		if (MadLevelManager.MadLevel.arguments == "L7") {
			gamelevel = 6;
			time = 240f;
			player [gameplay.count].transform.position = positionarray [6].position;
			player [gameplay.count].transform.rotation = positionarray [6].rotation;
			levels [6].gameObject.SetActive (true);
			instructiontext.text = instruction [6];
			print (levels[gamelevel].transform.childCount);
		}


		if (MadLevelManager.MadLevel.arguments == "L8") {
			gamelevel = 7;
			time = 200f;
			player [gameplay.count].transform.position = positionarray [7].position;
			player [gameplay.count].transform.rotation = positionarray [7].rotation;
			player [gameplay.count].gameObject.SetActive (true);
			levels [7].gameObject.SetActive (true);
			instructiontext.text = instruction [7];
		}


		if (MadLevelManager.MadLevel.arguments == "L9") {
			gamelevel = 8;
			time = 220f;
			player [gameplay.count].transform.position = positionarray [8].position;
			player [gameplay.count].transform.rotation = positionarray [8].rotation;
			levels [8].gameObject.SetActive (true);
			instructiontext.text = instruction [8];
		}


		if (MadLevelManager.MadLevel.arguments == "L10") {
			gamelevel = 9;
			time = 240f;
			player [gameplay.count].transform.position = positionarray [9].position;
			player [gameplay.count].transform.rotation = positionarray [9].rotation;
			levels [9].gameObject.SetActive (true);
			instructiontext.text = instruction [9];
		}
	
	}


	IEnumerator Ad1 ()
	{
		yield return new WaitForSeconds (1.5f);
		Debug.Log ("Test");
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				if (Advertisement.IsReady ("video")) {
					Advertisement.Show ();
				} else if (admob.Admob.Instance ().isInterstitialReady ()) {
					admob.Admob.Instance ().showInterstitial ();
				}
			}

		}
		#endif
	}

	IEnumerator Ad2 ()
	{
		yield return new WaitForSeconds (1.5f);
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				if (Advertisement.IsReady ("video")) {
					Advertisement.Show ();
				} else if (admob.Admob.Instance ().isInterstitialReady ()) {
					admob.Admob.Instance ().showInterstitial ();
				}
			}
		}
		#endif
	}

	IEnumerator Ad3 ()
	{
		yield return new WaitForSeconds (1.5f);
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				if (admob.Admob.Instance ().isInterstitialReady ()) {
					admob.Admob.Instance ().showInterstitial ();
				} else {
					StartApp.StartAppWrapper.loadAd ();
					StartApp.StartAppWrapper.showAd ();
				}
			}
		}
		#endif
	}

	IEnumerator Ad4 ()
	{
		yield return new WaitForSeconds (1.5f);
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else {
					StartApp.StartAppWrapper.loadAd ();
					StartApp.StartAppWrapper.showAd ();
				}
			}
		}
		#endif
	}

	IEnumerator Ad5 ()
	{
		yield return new WaitForSeconds (1.5f);
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else {
					StartApp.StartAppWrapper.loadAd ();
					StartApp.StartAppWrapper.showAd ();
				}
			}
		}
		#endif
	}

	IEnumerator Wait(){
		fade.gameObject.SetActive (true);
		CanvasGroup canvas = fade.GetComponent<CanvasGroup> ();
		canvas.alpha = 0.0f;

		while (canvas.alpha < 1) {
			canvas.alpha += 0.5f * Time.deltaTime;
			yield return null;
			boatcanvas.enabled = false;
		}

		yield return null;
		yield return new WaitForSeconds (1f);
		canvas.alpha = 1;

		while (canvas.alpha > 0) {
			canvas.alpha -= 0.3f * Time.deltaTime;
			yield return null;
		}

		fade.gameObject.SetActive (false);
		boatcanvas.enabled = true;
	}

	public void callcortine(){
		StartCoroutine (Wait ());
	}

	void Update ()
	{
		if (levelfail) {
			FailedPanel ();
			levelfail = false;

			b_fail = true;
		}


		if (MadLevelManager.MadLevel.arguments == "L1" && levelup == true) {
			StartCoroutine (Ad1 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L2" && levelup == true) {
			StartCoroutine (Ad2 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L3" && levelup == true) {
			StartCoroutine (Ad3 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L4" && levelup == true) {
			StartCoroutine (Ad4 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L5" && levelup == true) {
			StartCoroutine (Ad5 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L6" && levelup == true) {
			StartCoroutine (Ad1 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L7" && levelup == true) {
			StartCoroutine (Ad2 ());
			levelup = false;
		}

		if (MadLevelManager.MadLevel.arguments == "L8" && levelup == true) {
			StartCoroutine (Ad3 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L9" && levelup == true) {
			StartCoroutine (Ad4 ());
			levelup = false;
		}


		if (MadLevelManager.MadLevel.arguments == "L10" && levelup == true) {
			StartCoroutine (Ad5 ());
			levelup = false;
		}
	}

	public void MainMenu (){
		#if UNITY_ANDROID
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			StartApp.StartAppWrapper.showAd ();
			StartApp.StartAppWrapper.loadAd ();
		}
		#endif
		Application.LoadLevel ("MainMenue");
		ClickButtonSound ();
	}

	public void Restart ()
	{
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel);
		ClickButtonSound ();
		#if UNITY_ANDROID
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			StartApp.StartAppWrapper.showAd ();
			StartApp.StartAppWrapper.loadAd ();
		}
		#endif
	}


	public void success ()
	{
		fill_img.gameObject.SetActive (false);
		boatcanvas.enabled = false;
		rotatingcamera [gameplay.count].gameObject.SetActive (true);
		maincamera.gameObject.SetActive (false);
		finishline.gameObject.SetActive (false);

		levelup = true;
		StartCoroutine (end_cutseen ());

		print ("successs call" + levelup);
		Invoke ("SuccessPanel", 6f);
	}

	public void SuccessPanel ()
	{
		int s = PlayerPrefs.GetInt ("TotalScore");
		s = s + 500;

		PlayerPrefs.SetInt ("TotalScore", s);
		fader.gameObject.SetActive(false);
		successpanel.SetActive (true);

		pausebutton.gameObject.SetActive (false);
		fillbar.enabled = false;
		Time.timeScale = 0f;
	}

	public void FailedPanel ()
	{
		print ("skip count" + skip_count);
		if (skip_count == 1) {
			pausebutton.gameObject.SetActive (false);
			boatcanvas.transform.GetChild (3).transform.GetChild (8).gameObject.SetActive (false);
			skip_count = 0;
			skippanel.gameObject.SetActive (true);
		} else {
			skip_count++;	
			failedpanel.gameObject.SetActive (true);
			pausebutton.gameObject.SetActive (false);
			boatcanvas.enabled = false;
			Time.timeScale = 0f;
		}

	}

	public void InstructionWindow ()
	{
		print ("in");
		if (PlayerPrefs.GetInt ("taturials") == 0) {
			print ("taturial in");
			taturial_panel.SetActive(true);
			PlayerPrefs.SetInt ("taturials", 1);
		} else {
			print (PlayerPrefs.GetInt("taturials"));
			insrtuctionpanel.gameObject.SetActive (true);
		}
	
	}

	public void tatok (){
		taturial_panel.SetActive(false);
		InstructionWindow ();
	
	}



	public void Success ()
	{
		MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		Application.LoadLevel ("Madlevel");
		ClickButtonSound ();
		admob.Admob.Instance().removeBanner("defaultBanner");
	}




	public void Pausebutton ()
	{
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android) {
			if (!Application.isEditor) {
				if (admob.Admob.Instance ().isInterstitialReady ()) {
					admob.Admob.Instance ().showInterstitial ();
				} else {
					StartApp.StartAppWrapper.showAd ();
					StartApp.StartAppWrapper.loadAd ();
				}
			}
		}
		#endif
		pausepanel.SetActive (true);
		Time.timeScale = 0.0f;
		boatcanvas.enabled = false;
		ClickButtonSound ();

	}

	public void Resume ()
	{
		Time.timeScale = 1.0f;
		pausepanel.SetActive (false);
		boatcanvas.enabled = true;
		rateUspanel.gameObject.SetActive (false);
		ClickButtonSound ();
		#if UNITY_ANDROID
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
		#endif
	}

	public void Temporary (){
		Application.LoadLevel ("Madlevel");
	}
	public void Rateus ()
	{
		rateUspanel.gameObject.SetActive (false);
		Time.timeScale = 1.0f;
		ClickButtonSound ();
		Application.OpenURL ("market://details?id=" + Adpack.PACKAGE_NAME);
	}


	public void StartOk ()
	{
		#if UNITY_ANDROID
		if (admob.Admob.Instance ().isInterstitialReady ()) {
			admob.Admob.Instance ().showInterstitial ();
		} else {
			StartApp.StartAppWrapper.showAd ();
			StartApp.StartAppWrapper.loadAd ();
		}
		#endif

		pausebutton.gameObject.SetActive (true);
		boatcanvas.transform.GetChild (3).transform.GetChild (8).gameObject.SetActive (true);
		insrtuctionpanel.gameObject.SetActive (false);
		timeimage.gameObject.SetActive (true);
		timestart = true;
		boatcanvas.enabled = true;
		ClickButtonSound ();

	}

	public void ClickButtonSound ()
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonsound, 1f);

	}

	public void skipyes ()
	{
		skippanel.gameObject.SetActive (false);
		SuccessPanel ();
	}

	public void skipno ()
	{
		skippanel.gameObject.SetActive (false);	
		failedpanel.gameObject.SetActive (true);
		pausebutton.gameObject.SetActive (false);
		boatcanvas.enabled = false;
		Time.timeScale = 0f;
		#if UNITY_ANDROID
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
		#endif
	}
	IEnumerator cutseen()
	{
		pausebutton.gameObject.SetActive (false);
		boatcanvas.transform.GetChild (3).transform.GetChild (8).gameObject.SetActive (false);
		c_players [gameplay.count].SetActive (true);
		maincamera.gameObject.SetActive(false);
		cutcam.gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		fader.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		cutcam.gameObject.SetActive (false);
		maincamera.gameObject.SetActive(true);
		Invoke ("InstructionWindow", 2f);
		yield return new WaitForSeconds (2f);
		fader.gameObject.SetActive (false);
	}
	IEnumerator end_cutseen()
	{
		pausebutton.gameObject.SetActive (false);
		boatcanvas.transform.GetChild (3).transform.GetChild (8).gameObject.SetActive (false);


		//L8L9L10クリア時はフェーダーを表示しないようにしたためif文で囲っています
		if(MadLevelManager.MadLevel.arguments!="L8"&&MadLevelManager.MadLevel.arguments!="L9"&&MadLevelManager.MadLevel.arguments!="L10"){
			
			levelup = true;
			yield return new WaitForSeconds (2.7f);
			fader.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.7f);
			fader.gameObject.SetActive (false);
			c_players_end [gameplay.count].SetActive (true);
			maincamera.gameObject.SetActive(false);
			cutcam_end.gameObject.SetActive (true);
			yield return new WaitForSeconds (2f);


		//L8L9L10クリア時はこちらの処理を行います
	}else{
			levelup = true;
	}

	}
}
