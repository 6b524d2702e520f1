// Stand-in for the ad network that gameConfigs.runActions shows a page's ad through: it logs the page
// and keeps it for the host to read.
using System.Collections.Generic;
using UnityEngine;

public class AdNetwork
{
	public static List<string> shownPages = new List<string>();

	public static void showAd(string page)
	{
		Debug.Log("ad shown for page " + page);
		shownPages.Add(page);
	}
}
