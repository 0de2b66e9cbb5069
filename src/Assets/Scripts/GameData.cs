/*
 * Static values shared by scripts and kept across scene loads.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	public static int currentLevelTime;
	public static bool isFirstGameSession= true;
	public static int AdSpacingTime= 1700;
}
