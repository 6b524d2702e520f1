using UnityEngine;

/// <summary>
/// Whether the game's sound is muted.
/// </summary>
public class mute : MonoBehaviour
{
		public static bool mute1;
}
