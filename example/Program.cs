// The start: plays the host's part for one race level. It builds the objects that the level's scripts
// look up, runs frames through the 3-2-1-go countdown until the race starts, and prints what the
// scripts log, the countdown as each number comes on screen, the race start and the rank shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Screen.width = 1280;
		Screen.height = 720;
		List<GUITexture> numbers = new List<GUITexture>();
		foreach (string name in new[] { "three", "two", "one", "go" })
		{
			GUITexture number = new GameObject(name).AddComponent<GUITexture>();
			number.transform.position = new Vector3(-1, 0.5f, 0);
			number.pixelInset = new Rect(0, 0, 256, 128);
			numbers.Add(number);
		}
		Transform hero = new GameObject("Hero").transform;
		hero.position = new Vector3(0, 10, 90);
		Transform rival = new GameObject("Rival").transform;
		rival.position = new Vector3(5, 10, 80);
		GameObject endPoint = new GameObject("EndPoint");
		endPoint.transform.position = new Vector3(0, 10, 100);
		EndPoint race = endPoint.AddComponent<EndPoint>();
		race.Hero = hero;
		race.targets.Add(rival);
		race.targets.Add(hero);
		race.rankTxt = new GameObject("RankText").AddComponent<GUIText>();

		float seconds = 0;
		int shown = 0;
		while (!AeroplaneUserControl.startGameNow)
		{
			Host.Frame(1 / 30f);
			seconds += 1 / 30f;
			if (shown < numbers.Count && numbers[shown].transform.position.x >= 0.4f)
			{
				Console.WriteLine("{0:F2} s: {1}", seconds, numbers[shown++].gameObject.name);
			}
		}
		Console.WriteLine("{0:F2} s: the race starts; rank shown: {1}", seconds, race.rankTxt.text);
	}
}
