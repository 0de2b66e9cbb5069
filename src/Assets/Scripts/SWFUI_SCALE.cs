using UnityEngine;

public class SWFUI_SCALE : MonoBehaviour
{

	static float DEFAULT_UI_RATIO = 11.3f;

	static float ACTUAL_UI_RATIO = 11.3f;

	public static float GetActualUIRatio(int ScreenWidth, float TestScreenObjectWidth){
		float ratio = ScreenWidth / TestScreenObjectWidth;
		float ratio2 = (ratio/DEFAULT_UI_RATIO);

		float roundRto = Mathf.Round(ratio2* 100)/100;
		ACTUAL_UI_RATIO = roundRto;
		return ACTUAL_UI_RATIO;

	}

}
