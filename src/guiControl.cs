using UnityEngine;

/// <summary>
/// Sizes a GUI texture from a layout against the screen, as CrashPage.buttoncalculations does:
/// the texture is Screen.width / ydashval wide and Screen.width / zval high.
/// </summary>
public class guiControl : MonoBehaviour
{
		public static float xval;
		public static float xdashval;
		public static float ydashval;
		public static float zval;

		public static void buttoncalculations (float buttonwidth, float buttonheight, float pageres, float minscreen)
		{
				xval = buttonwidth / buttonheight;
				xdashval = buttonwidth * minscreen / pageres;
				ydashval = minscreen / xdashval;
				zval = xval * ydashval;
		}
}
