/*
 * Keeps the jet at a set x offset from the character and, on a frame counter, toggles a missile
 * between aiming and flying.
 */
using UnityEngine;

public class JetControl : MonoBehaviour
{
	public Transform JetMod, TargetChar, MissilePt,MissileMod,ExplosiveMod;
	public float MissileSp=2, JetDisanceX=10;
	public int MissileMode, MissileLaunchSpacing=600;
	float countMissile;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// y eases toward 14 by a tenth of the gap each frame: from 4 it goes to 5, then to 5.9.
		JetMod.position = new Vector3 (TargetChar.position.x+JetDisanceX, JetMod.position.y +(14-JetMod.position.y)/10, JetMod.position.z);


		if (MissileMode == 0) {

			MissileMod.position = new Vector3(MissilePt.position.x, MissilePt.position.y, MissilePt.position.z);
			MissileMod.LookAt(TargetChar);
		}else if(MissileMode == 1){

			MissileMod.Translate(Vector3.forward*MissileSp*Time.timeScale);
		
		}

		countMissile += 1*Time.timeScale;
		if (countMissile > MissileLaunchSpacing) {
			countMissile=0;
			// Only the first wait uses the inspector value; after that the mode toggles every 300
			// time-scaled frames.
			MissileLaunchSpacing=300;
			if(MissileMode == 1){
				MissileMode =0;
			

			}else if(MissileMode == 0){
				MissileMode =1;
			}

		}

	}
}
