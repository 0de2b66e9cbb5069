/*
 * Each frame, keeps this object's x at the target's x plus offsetX, leaving y and z unchanged.
 */
using UnityEngine;

public class XAxisFollow : MonoBehaviour {

	public Transform target;
	public float offsetX = 2f;

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		this.transform.position = new Vector3(target.position.x + offsetX,transform.position.y
		                                       ,transform.position.z);
	}
}
