/*
 * Runs the crash (level-failed) panel. Start looks up scene objects by name and sizes every child
 * GUITexture to the screen, then Update watches static flags on LevelFail. While
 * LevelFail.levelFailBool is true it restarts the slide-in and fade tweens, turns off steering and
 * queues the level-fail action. LevelFail.forcrashadd leads to audio being muted 1.2 s later and
 * to levelFailBool being cleared 0.8 s after that, which ends the restarts. A click on retry or
 * home loads a scene, resets Time.timeScale and turns audio back on only if this page muted it.
 */
using UnityEngine;
using System.Collections;

public class CrashPage : MonoBehaviour
{
		
		/// <summary>
		/// The two panel halves. They slide to the y of the objects found as "pageupmainposs" and
		/// "pagedownmainposs".
		/// </summary>
		public GameObject crashUp;
		public GameObject crashDown;
		private GUITexture[] crashguiup;
		private GUITexture[] crashguidown;
		private GUITexture[] allscreens;
		private GameObject downdownposs;
		private GameObject downmainposs;
		private GameObject upupposs;
		private GameObject ppageupupposs;
		private GameObject upmainposs;
		private GameObject retryBtn;
		private GameObject homeBtn;
		private GameObject bgImg;
		private bool lvlhelp;
		private float xval;
		private float xdashval;
		private float ydashval;
		private float zval;
		/// <summary>
		/// Set only when foradd did the muting, so the buttons undo only what this page did.
		/// </summary>
		bool forCrashVal;
		private GameObject crashBgGui;
		/// <summary>
		/// Starts at 0 and becomes 1 after the first LevelFailAd call, so the level-fail action
		/// runs once per page instance.
		/// </summary>
		int countMe;
	
		void Start ()
		{
				
				upupposs = GameObject.Find ("pageupupposs");
				ppageupupposs = GameObject.Find ("Ppageupupposs");
				upmainposs = GameObject.Find ("pageupmainposs");
		
				downdownposs = GameObject.Find ("pagedowndownposs");
				downmainposs = GameObject.Find ("pagedownmainposs");
		

		
				retryBtn = GameObject.Find ("CRetryBtn");
				homeBtn = GameObject.Find ("CHomeBtn");
				bgImg = GameObject.Find ("BackGround");
				crashBgGui = GameObject.Find ("MainBg");

				crashguidown = crashDown.transform.GetComponentsInChildren<GUITexture> ();
				crashguiup = crashUp.transform.GetComponentsInChildren<GUITexture> ();
		
				allscreens = gameObject.transform.GetComponentsInChildren<GUITexture> ();

				// This reads allscreens, so it must come after the GetComponentsInChildren call
				// above.
				resolutionIndependent ();
		}

		void Update ()
		{
				if (Input.GetMouseButtonDown (0)) {
						ButtonsFuntionality (Input.mousePosition);
				}

				if (LevelFail.forcrashadd) {	
						Invoke ("foradd", 1.2f);
						LevelFail.forcrashadd = false;
				}
				if (LevelFail.levelFailBool) {
						
						print ("creashPage animation ..........");
						// These tweens and the Invoke below are issued again on every frame the
						// flag stays true, until forcrash clears it.
						iTween.ScaleTo (crashBgGui.gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5, "delay", 0.2, "easetype", "easeOutQuint"));
						iTween.FadeTo (crashBgGui.gameObject, iTween.Hash ("alpha", 0.5, "time", 0.1f, "delay", 0.1, "easetype", "easeInOutQuad"));
						iTween.FadeTo (bgImg.gameObject, iTween.Hash ("alpha", 0.3, "time", 0.1f, "delay", 0.2, "easetype", "easeInOutQuad"));
						iTween.MoveTo (crashUp.gameObject, iTween.Hash ("y", upmainposs.transform.position.y, "time", 1, "delay", 1, "easetype", "easeOutExpo"));
						iTween.MoveTo (crashDown.gameObject, iTween.Hash ("y", downmainposs.transform.position.y, "time", 1, "delay", 1, "easetype", "easeOutExpo"));
						// A new call is queued each frame, but countMe lets only the first one
						// act.
						Invoke ("LevelFailAd", 0.9f);
						DisableControl ();
				}
		}

		void DisableControl ()
		{
				// GameObject.Find skips inactive objects, so once the controls are deactivated
				// this check fails on later frames.
				if (GameObject.Find ("Mobile Controls")) {
						GameObject.Find ("Mobile Controls").SetActive (false);
				}
				if (GameObject.FindWithTag ("MainCamera")) {
						GameObject.FindWithTag ("MainCamera").GetComponent<steerworking> ().enabled = false;
				}
		}

		void foradd ()
		{
				if (!mute.mute1) {
						forCrashVal = true;		
						mute.mute1 = true;
						AudioListener.volume = 0.0f;
				}
				Invoke ("forcrash", 0.8f);		
		}

		void forcrash ()
		{
				LevelFail.levelFailBool = false;
		}
	
		void LevelFailAd ()
		{

				if (countMe == 0) {
						gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page);
						countMe++;
				} else {
			
				}
		}
	
		void ButtonsFuntionality (Vector2 position)
		{

	
				if (retryBtn.guiTexture.GetScreenRect ().Contains (position)) {
						print ("reloading Page.....");
						MenuPage.lvlcoins = 0;
						// LoadLevel takes effect at the end of the frame, so the lines after it
						// still run.
						Application.LoadLevel ("level" + MenuPage.currentLevel);
						Time.timeScale = 1;

						if (forCrashVal) {
								forCrashVal = false;	
								mute.mute1 = false;
								AudioListener.volume = 1;
						}
				}
		
				if (homeBtn.guiTexture.GetScreenRect ().Contains (position)) {
						MenuPage.lvlcoins = 0;
						Loading.levelName = "MenuPage";
						Application.LoadLevel ("Loading");
						Time.timeScale = 1;
						if (forCrashVal) {
								forCrashVal = false;	
								mute.mute1 = false;
								AudioListener.volume = 1;
						}
				}

		}
	
	
		IEnumerator forCrash ()
		{
				yield return new WaitForSeconds (1);
				Time.timeScale = 0;
		}


		void resolutionIndependent ()
		{
				// Textures tagged "bg" fill the whole screen. Every other texture is scaled by
				// buttoncalculations and centred on its position by negative half-size offsets.
				foreach (GUITexture buttons in allscreens) {
						if (buttons.gameObject.tag != "bg") {
								buttoncalculations (buttons.pixelInset.width, buttons.pixelInset.height, 1280, 480);
				
				

								// The width is Screen.width / ydashval = Screen.width * w / 1280
								// and the height is Screen.width / zval = Screen.width * h / 1280,
								// so the 480 cancels out. For example, a 200x100 inset on a
								// 1920-wide screen becomes 300x150 at offset (-150, -75).
								buttons.pixelInset = new Rect (-(Screen.width / ydashval) / 2, -(Screen.width / zval) / 2, Screen.width / ydashval, Screen.width / zval);
						} else {
				
								buttons.pixelInset = new Rect (-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
						}
				}
		}

		void xfun (float buttonwidth, float buttonheight)
		{
				xval = buttonwidth / buttonheight;
		}

		void xdashfun (float buttonwidth, float pageres, float minscreen)
		{
				xdashval = buttonwidth * minscreen / pageres;
		}

		void ydashfun (float minscreen, float xdashval)
		{
				ydashval = minscreen / xdashval;
		}

		void zfun ()
		{
				zval = xval * ydashval;
		}

		/// <summary>
		/// Keep this order: ydashfun uses the xdashval just set, and zfun uses xval and ydashval.
		/// </summary>
		void buttoncalculations (float buttonwidth, float buttonheight, float pageres, float minscreen)
		{
				xfun (buttonwidth, buttonheight);
				xdashfun (buttonwidth, pageres, minscreen);
				ydashfun (minscreen, xdashval);
				zfun ();
		}
}
