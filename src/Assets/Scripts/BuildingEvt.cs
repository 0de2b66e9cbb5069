/*
 * Scrolls the scenery without end by leapfrogging. Each frame, a floor tile or building that has
 * fallen a set distance behind the target on x is moved ahead of its partner, so the two pieces of
 * each pair take turns in front.
 */
using UnityEngine;

public class BuildingEvt : MonoBehaviour
{
	public Transform Floor1, Floor2, Build1, Build2, Build3, Build4, FarBuild;
	public float FloorSwapDistance=100; 
	public float BuildSwapDistance=120; 
	public float BuildSpacingMinRange=180; 
	public Transform target;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		//swap floor tiles
		if (Floor1.position.x < target.position.x - FloorSwapDistance) {
			// Floor1 jumps 399 past Floor2, and the else-if lets at most one tile move per frame.
			// For example, with the target at 500 and Floor1 at 390, 390 < 400, so Floor1 moves to
			// Floor2.x + 399.
			Floor1.position = new Vector3 (Floor2.position.x + 399, Floor1.position.y, Floor1.position.z);
		} else if (Floor2.position.x < target.position.x - FloorSwapDistance) {
			Floor2.position = new Vector3 (Floor1.position.x + 399, Floor2.position.y, Floor2.position.z);
		}
		
		//swap building
		if (Build1.position.x < target.position.x - BuildSwapDistance) {
			Build1.position = new Vector3 (Build2.position.x + BuildSpacingMinRange, Build1.position.y, Build1.position.z);
		} else if (Build2.position.x < target.position.x - BuildSwapDistance) {
			Build2.position = new Vector3 (Build1.position.x + BuildSpacingMinRange, Build2.position.y, Build2.position.z);
		}
		if (Build3.position.x < target.position.x - BuildSwapDistance) {
			Build3.position = new Vector3 (Build4.position.x + BuildSpacingMinRange, Build3.position.y, Build3.position.z);
		} else if (Build4.position.x < target.position.x - BuildSwapDistance) {
			Build4.position = new Vector3 (Build3.position.x + BuildSpacingMinRange, Build4.position.y, Build4.position.z);
		}
		if (FarBuild.position.x < target.position.x - 370) {
			FarBuild.position = new Vector3 (target.position.x + 150, FarBuild.position.y, FarBuild.position.z);
		}
	}
}
