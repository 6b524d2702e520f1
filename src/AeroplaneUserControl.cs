using UnityEngine;

/// <summary>
/// The player's plane control; startGameNow lets the race begin once the countdown ends.
/// </summary>
public class AeroplaneUserControl : MonoBehaviour
{
		public static bool startGameNow;
}
