/*
 * Sets Animator bools from charMovement and footCollide and keeps this model just below the
 * character. It runs in LateUpdate, after the character has moved in Update.
 */
using UnityEngine;

public class VincentAnim : MonoBehaviour
{
	//script references
	public GameObject Char;
	public GameObject FootColli;
	public Animator AnimControl;
	private charMovement _charMov;
	private footCollide _footColli;

	// Use this for initialization
	void Start ()
	{
		// Replaces any Animator assigned in the inspector with the one on this object.
		AnimControl = this.gameObject.GetComponent<Animator> ();
		_charMov = Char.GetComponent<charMovement> ();
		_footColli = FootColli.GetComponent<footCollide> ();

	}
	
	// LateUpdate is called once per frame
	void LateUpdate ()
	{
		if (_charMov.isGame == false) {
		
				AnimControl.SetBool ("isGame", false);

			}else{
				AnimControl.SetBool ("isGame", true);
				// isGround is only updated while in game; outside play it keeps its last value.
				if (_footColli.isGround == true) {
			
						AnimControl.SetBool ("isGround", true);
			
				} else {
			
						AnimControl.SetBool ("isGround", false);
			
				}
		}
		//mapping object to char position
		transform.position = new Vector3 (Char.transform.position.x, Char.transform.position.y- .889f, Char.transform.position.z);

	}
}
