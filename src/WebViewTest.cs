using UnityEngine;

/// <summary>
/// The more-games web view; while it shows, the store takes no presses.
/// </summary>
public class WebViewTest : MonoBehaviour
{
		public static bool ismoreGamesShowing;
}
