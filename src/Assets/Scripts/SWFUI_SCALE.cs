/*
 * Derives a UI scale from screen width over a reference width, divides it by 11.3 and rounds to
 * two decimals: 1130 over 10 gives 113, then 10.
 */
using UnityEngine;

public class SWFUI_SCALE : MonoBehaviour
{

	static float DEFAULT_UI_RATIO = 11.3f;

	static float ACTUAL_UI_RATIO = 11.3f;

	public static float GetActualUIRatio(int ScreenWidth, float TestScreenObjectWidth){
		float ratio = ScreenWidth / TestScreenObjectWidth;
		float ratio2 = (ratio/DEFAULT_UI_RATIO);

		ACTUAL_UI_RATIO = Mathf.Round(ratio2* 100)/100;
		return ACTUAL_UI_RATIO;

	}

}
