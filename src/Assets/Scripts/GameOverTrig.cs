using UnityEngine;

public class GameOverTrig : MonoBehaviour
{
	public bool isGameOver;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Latches on the first Player hit. Later triggers are ignored and nothing here resets it.
	/// </summary>
	void OnTriggerEnter (Collider other){
		if(isGameOver == true){
			return;
		}
		if (other.gameObject.tag == "Player") {
			isGameOver = true;
		}
	}
}
