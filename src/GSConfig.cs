/*
 * Holds the leaderboard and achievement IDs. On mobile builds it starts Play Games Services and
 * records a successful sign-in in isSignG. checkAchievments unlocks each achievement whose level
 * threshold MenuPage.currentLevel has reached.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour
{
		public static bool isSignG;

		public static string LB_1 = "YOUR_LEADERBOARD_ID";
		public static string ACH_1 = "YOUR_ACHIEVEMENT_ID_1";
		public static string ACH_2 = "YOUR_ACHIEVEMENT_ID_2";
		public static string ACH_3 = "YOUR_ACHIEVEMENT_ID_3";
		public static string ACH_4 = "YOUR_ACHIEVEMENT_ID_4";
		public static string ACH_5 = "YOUR_ACHIEVEMENT_ID_5";

		void Start ()
		{
				if (gameConfigs.ForMobile) {
						PlayGameServices.init ("YOUR_PLAY_GAMES_APP_ID", true, true, true);
						// The handler is removed again in OnDisable, so a disabled component no
						// longer gets the event.
						GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
				}
		}

		void Update ()
		{
		}
	
		void OnDisable ()
		{
				if (gameConfigs.ForMobile) {
						GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
				}
		}
		void authenticationSucceededEvent (string param)
		{
				isSignG = true;
		}

		public static	void checkAchievments ()
		{
				if (gameConfigs.ForMobile) {
						// The thresholds add up: level 6 unlocks ACH_1 to ACH_3 each time this
						// runs.
						if (MenuPage.currentLevel >= 2) {
								PlayGameServices.unlockAchievement (ACH_1, true);
						}
				
						if (MenuPage.currentLevel >= 4) {
								PlayGameServices.unlockAchievement (ACH_2, true);
						}
				
						if (MenuPage.currentLevel >= 6) {
								PlayGameServices.unlockAchievement (ACH_3, true);
						}
				
						if (MenuPage.currentLevel >= 8) {
								PlayGameServices.unlockAchievement (ACH_4, true);
						}
				
						if (MenuPage.currentLevel >= 10) {
								PlayGameServices.unlockAchievement (ACH_5, true);
						}
				}
		}
}
