using UnityEngine;

/// <summary>
/// The game's settings and keys, and each page's ad, shown unless ads were bought off.
/// </summary>
public class gameConfigs : MonoBehaviour
{
		public static gameConfigs mee;
		public static bool ForMobile = true;
		public static string LEVELFAIL_page = "LevelFail";
		public static string LEVELCOMPLETE_page = "LevelComplete";
		public static string NoAdsDone = "NoAdsDone";

		void Awake ()
		{
				mee = this;
		}

		public void runActions (string page)
		{
				if (PlayerPrefs.GetString (NoAdsDone) != "true") {
						AdNetwork.showAd (page);
				}
		}

		public void hideGplusBar ()
		{
				AndroidJavaClass jc = new AndroidJavaClass ("com.example.passmsg.MainActivity");
				jc.CallStatic ("HIDEGPLUSBAR");
		}
}
