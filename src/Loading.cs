using UnityEngine;

/// <summary>
/// The loading page; levelName is the level it loads next.
/// </summary>
public class Loading : MonoBehaviour
{
		public static string levelName;
}
