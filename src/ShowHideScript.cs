using UnityEngine;

/// <summary>
/// Keeps the speed shown when the race was paused, so Continue can restore it.
/// </summary>
public class ShowHideScript : MonoBehaviour {
	public static float speedOnPause;
}
