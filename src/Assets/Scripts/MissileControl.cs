using UnityEngine;

public class MissileControl : MonoBehaviour
{

	public Transform Explosive;
	public bool hasExploded;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Every collision moves the explosion to the missile and replays it. hasExploded is never
	/// cleared here.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		hasExploded = true;
		Debug.Log("has exploded");
		Explosive.particleSystem.Play();
		Explosive.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
	}
}
