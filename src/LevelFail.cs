using UnityEngine;

/// <summary>
/// The level-fail flags that the crash page reads: forcrashadd starts its ad and mute, levelFailBool
/// its animation.
/// </summary>
public class LevelFail : MonoBehaviour
{
		public static bool forcrashadd;
		public static bool levelFailBool;
}
