using UnityEngine;

/// <summary>
/// The main camera's steering; the crash page disables it.
/// </summary>
public class steerworking : MonoBehaviour
{
}
