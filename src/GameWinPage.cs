/*
 * Runs the level-complete page when its scene object starts. Start sizes every child GUITexture
 * and finds named scene objects. It adds the level score to the stored total, then advances
 * MenuPage.currentLevel and the unlocked-level record. It then starts the panel tweens, submits
 * the total to the leaderboard and schedules delayed steps: the level-complete action at 0.9 s
 * with a rating prompt 1 s after it, the achievement check at 1 s and the rank badges at 1.5 s.
 * Update passes each click to the home-button check.
 */
using UnityEngine;
using System.Collections;

public class GameWinPage : MonoBehaviour
{

		public GameObject LCPage;
		private GUITexture[] mPageSetup;
		private GUITexture[] allscreens;
		private GameObject xPosLeft;
		private GameObject xPosRight;
		private GameObject yPosTop;
		private GameObject yPosBottom;
		private float xval;
		private float xdashval;
		private float ydashval;
		private float zval;
		public Camera cam;
		public GUIText tScoretext;
	
		GameObject rank_one, rank_two;
	
		private GameObject lcpageBg;
		private GameObject lcFrame;
		private GameObject lcpageTitle;
		private GameObject homeBtn;
		private GameObject lcStar1;
		private GameObject lcStar2;
		private GameObject lcStar3;
		private GameObject pageUpObj;
		private GameObject pageDownObj;
		private GameObject nextBtnPos;
	
		void Start ()
		{	
				mPageSetup = LCPage.transform.GetComponentsInChildren<GUITexture> ();
				allscreens = gameObject.transform.GetComponentsInChildren<GUITexture> ();
				resolutionIndependent ();
		
				xPosLeft = GameObject.Find ("XPositionLeft");
				xPosRight = GameObject.Find ("XPositionRight");
				yPosTop = GameObject.Find ("YPositionTop");
				yPosBottom = GameObject.Find ("YPositionBottom");
		
				lcpageBg = GameObject.Find ("LCPageBg");
				lcFrame = GameObject.Find ("LCPageFrame");
				lcpageTitle = GameObject.Find ("LCPageTitle");
				homeBtn = GameObject.Find ("HomeBtn");
				nextBtnPos = GameObject.Find ("NextBtnPos");
			
				lcStar1 = GameObject.Find ("LCStars1");
				lcStar2 = GameObject.Find ("LCStars2");
				lcStar3 = GameObject.Find ("LCStars3");
				pageUpObj = GameObject.Find ("UpObjects");
				pageDownObj = GameObject.Find ("DownObjects");

				rank_one = GameObject.Find ("Rank1");
				rank_two = GameObject.Find ("Rank2");
		
		
				// Each Start reads the stored total and writes it back with lvlscore added, so 500
				// stored plus 120 gives 620.
				PlayerPrefs.SetInt (GameEnums.Totalscore, PlayerPrefs.GetInt (GameEnums.Totalscore) + MenuPage.lvlscore);
		
				MenuPage.totalscore = PlayerPrefs.GetInt (GameEnums.Totalscore);
		
				// Because the level is raised here, the achievement check and the unlock record
				// see the next level number. Finishing level 3 makes it 4 and raises a stored
				// unlock of 3 to 4.
				MenuPage.currentLevel++;
				if (MenuPage.currentLevel > PlayerPrefs.GetInt (GameEnums.TotalUnlockedLevs)) {
						PlayerPrefs.SetInt (GameEnums.TotalUnlockedLevs, MenuPage.currentLevel);
				}
		
		
				tScoretext.fontSize = Screen.width / 45;
				tScoretext.text = MenuPage.totalscore.ToString ();	
		
				PageAnimation ();
				// This hides the rank badges and score text at once; forRank shows them again 1.5
				// s later.
				ExtraObjects ();
				StartCoroutine ("forRank");
				PlayGameServices.submitScore (GSConfig.LB_1, MenuPage.totalscore);
				Invoke ("LevelComAd", 0.9f);
				Invoke ("acchivement", 1f);
		}
	
		void LevelComAd ()
		{
				print (" add in Level complete");
				gameConfigs.mee.runActions (gameConfigs.LEVELCOMPLETE_page);
				gameConfigs.mee.hideGplusBar ();
				Invoke ("Rateme", 1f);
			
		}
		void Rateme(){
				// Calls a static Java method through Unity's Android bridge, so this works only in
				// an Android build.
				AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
				jc.CallStatic("SHOWRATING");
		}
	
		void acchivement ()
		{
				GSConfig.checkAchievments ();
		}

		IEnumerator forRank ()
		{
				yield return new WaitForSeconds (1.5f);
				tScoretext.gameObject.SetActive (true);
				// Only ranks 1 and 2 have a badge. Any other rank leaves both badges hidden,
				// though the score text still appears.
				if (EndPoint.heroRank == 1) {	
						rank_one.SetActive (true);
						rank_two.SetActive (false);
				}
			
				if (EndPoint.heroRank == 2) {
						rank_one.SetActive (false);
						rank_two.SetActive (true);
				}
			
				StopCoroutine ("forRank");
		}
		void ExtraObjects ()
		{
				rank_one.SetActive (false);
				rank_two.SetActive (false);
				tScoretext.gameObject.SetActive (false);

		}

		void Update ()
		{
				if (Input.GetMouseButtonDown (0)) {
						ButtonsFuntionality (Input.mousePosition);	
				}
		}
		
	
		void PageAnimation ()
		{
				iTween.FadeTo (lcpageBg.gameObject, iTween.Hash ("alpha", 0.5f, "time", 0.4, "delay", 0.1f, "easetype", "easeInExpo"));
				// Both halves slide to y 0 while the background, frame and stars fade to half
				// alpha.
				iTween.MoveTo (pageUpObj.gameObject, iTween.Hash ("y", 0, "time", 1, "delay", 0.5f, "easetype", "easeOutExpo"));
				iTween.MoveTo (pageDownObj.gameObject, iTween.Hash ("y", 0, "time", 1, "delay", 0.5f, "easetype", "easeOutExpo"));
				iTween.FadeTo (lcFrame.gameObject, iTween.Hash ("alpha", 0.5f, "time", 1, "delay", 0.6f, "easetype", "easeInExpo"));
				iTween.FadeTo (lcStar1.gameObject, iTween.Hash ("alpha", 0.5f, "time", 1, "delay", 0.6f, "easetype", "easeInExpo"));
				iTween.FadeTo (lcStar2.gameObject, iTween.Hash ("alpha", 0.5f, "time", 1, "delay", 0.6f, "easetype", "easeInExpo"));
				iTween.FadeTo (lcStar3.gameObject, iTween.Hash ("alpha", 0.5f, "time", 1, "delay", 0.6f, "easetype", "easeInExpo"));
		}

		void ButtonsFuntionality (Vector2 position)
		{

				if (homeBtn.guiTexture.GetScreenRect ().Contains (position)) {
						// The "Loading" scene reads the target scene name from the static
						// Loading.levelName.
						Loading.levelName = "MenuPage";
						Application.LoadLevel ("Loading");
				}
		
		}
	
		void queryInventoryFailedEvent (string error)
		{
		}

		void resolutionIndependent ()
		{
				// Textures tagged "bg" fill the screen. The rest become Screen.width * w / 1280 by
				// Screen.width * h / 1280, centred by negative half-size offsets, so an 80x80
				// inset on a 640-wide screen becomes 40x40.
				foreach (GUITexture buttons in allscreens) {
						if (buttons.gameObject.tag != "bg") {
								buttoncalculations (buttons.pixelInset.width, buttons.pixelInset.height, 1280, 480);
				
				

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
