using UnityEngine;

/// <summary>
/// The menu's level and score state, shared with the race pages.
/// </summary>
public class MenuPage : MonoBehaviour
{
		public static int lvlcoins;
		public static int currentLevel;
		public static int lvlscore;
		public static int totalscore;
}
