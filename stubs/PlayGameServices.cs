// Stand-in for the Prime31 Play Game Services plug-in (PlayGameServices, GPGManager): init signs a
// local player in on a later frame; unlocked achievements and submitted scores are kept for the host
// to read.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayGameServices
{
	public static List<string> unlockedAchievements = new List<string>();
	public static Dictionary<string, long> submittedScores = new Dictionary<string, long>();

	public static void init(string clientId, params bool[] options)
	{
		GPGManager.Later("local player");
	}

	public static void unlockAchievement(string achievementId, bool showsNotification)
	{
		if (!unlockedAchievements.Contains(achievementId))
		{
			unlockedAchievements.Add(achievementId);
		}
	}

	public static void submitScore(string leaderboardId, long score)
	{
		submittedScores[leaderboardId] = score;
	}
}

public class GPGManager : MonoBehaviour
{
	public static event Action<string> authenticationSucceededEvent;
	static GPGManager manager;

	internal static void Later(string playerId)
	{
		if (!manager)
		{
			manager = new GameObject("GPGManager").AddComponent<GPGManager>();
		}
		manager.StartCoroutine(SignIn(playerId));
	}

	static IEnumerator SignIn(string playerId)
	{
		yield return null;
		if (authenticationSucceededEvent != null)
		{
			authenticationSucceededEvent(playerId);
		}
	}
}
