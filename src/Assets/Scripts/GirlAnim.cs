/*
 * Drives the character's legacy Animation clips from the state of charMovement and footCollide,
 * choosing one state each frame and playing its clip.
 */
using UnityEngine;

public class GirlAnim : MonoBehaviour
{
	//script references
	public GameObject Char;
	public GameObject FootColli;
	private charMovement _charMov;
	private footCollide _footColli;
	public Transform LookAt;
	public Camera myCam;
	//variables

	int countJump, countDeath;

	string _stats= "idle";
	// Use this for initialization
	void Start ()
	{
		_charMov = Char.GetComponent<charMovement> ();
		_footColli = FootColli.GetComponent<footCollide> ();
		animation ["standing"].speed = 1.2f;
		animation ["run"].speed = 1.5f;
		animation ["fall"].speed = .8f;
		animation ["jump"].speed = 1.2f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//assign state value
		if (_footColli.isGround == true) {
			_stats = "run";
		} else {
			_stats = "jump";
		}
		// Later checks override earlier ones, so not being in game wins over losing, and losing
		// wins over ground contact.
		if (_charMov.isLose) {
			_stats = "death";
			//just while lose 
			myCam.transform.LookAt(LookAt);
		}
		if (_charMov.isGame == false) {
			_stats = "idle";
		}

		//transition handling
		switch (_stats) {
		case "idle":
			PlayAnim ("standing");
			break;
		case "run":
			PlayAnim ("run");
			break;
		case "jump":
			PlayAnim ("jump");
			break;
		case "death":
			PlayAnim ("fall");
			break;



		}


	}
	void PlayAnim(string animName){                
		// Starts the clip only when it is not already playing, so calling this every frame does
		// not restart it from the beginning.
		if (!animation.IsPlaying(animName)){       
			animation.Play(animName);           
		}                                      
	} 
}
