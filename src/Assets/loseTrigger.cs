/*
 * When a Platform-tagged collider enters this trigger, marks the object named Char as lost and
 * stores that platform's root object name in lastWallName.
 */
using UnityEngine;

public class loseTrigger : MonoBehaviour {

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Platform")
		{
			GameObject chargo = GameObject.Find("Char");
			charMovement charMo = chargo.GetComponent<charMovement>();
			charMo.isLose = true;
			Debug.Log(other.transform.root.name);
			charMo.lastWallName = other.transform.root.name;
		}
	}
}
