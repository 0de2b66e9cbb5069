/*
 * Tracks whether this trigger overlaps a Platform-tagged collider; charMovement reads isGround to
 * reset jump counts and to allow ground jumps.
 */
using UnityEngine;

public class footCollide : MonoBehaviour {

	public bool isGround;
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//碰撞盒检测
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Platform")
		{
			isGround = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Platform")
		{
			isGround = false;
		}
	}
}
