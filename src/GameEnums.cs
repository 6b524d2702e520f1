/// <summary>
/// The PlayerPrefs keys of the saved game.
/// </summary>
public class GameEnums
{
		public static string Totalscore = "Totalscore";
		public static string TotalUnlockedLevs = "TotalUnlockedLevs";
		public static string PlaneNumber2 = "PlaneNumber2";
		public static string PlaneNumber3 = "PlaneNumber3";
		public static string PlaneNumber4 = "PlaneNumber4";
		public static string PlaneNumber5 = "PlaneNumber5";
}
