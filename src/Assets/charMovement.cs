/*
 * Moves the player right at speed in FixedUpdate, and in Update jumps on a mouse click or a new
 * touch, using footCollide.isGround from the footCollider object. Nothing runs until isGame is
 * set; after loseTrigger sets isLose, the body is unconstrained and spun.
 */
using UnityEngine;

public class charMovement : MonoBehaviour {

	public float speed = 5f;
	public float jumpSpeed = 10f;
	public float doubleJumpSp = 20f;
	private footCollide footColli;
	private int jumpTime;//跳跃次数
	private int maxJumpTime = 2;//最大跳跃次数
	public bool isJump;
	public bool isLose;
	public bool isGame;
	public string lastWallName = "";
	void Start () 
	{
		GameObject footsc = GameObject.Find("footCollider");
		footColli = footsc.GetComponent<footCollide>();

	}

	public void ContinuePlay()
	{
		this.transform.eulerAngles = new Vector3(0,0,0);
		this.transform.position = new Vector3(-37,3.7f,0);
	}

	// Update is called once per frame
	void Update () 
	{
		if(!isGame)
		{
			return;
		}

		if(isLose)
		{
			this.rigidbody.AddTorque(Vector3.forward*10);
			this.rigidbody.constraints = RigidbodyConstraints.None;
			return;
		}

		//计算跳跃次数
		if(footColli.isGround)//如果踩到道具
		{
			// A jump flagged last frame is still counted while the foot is on the platform;
			// otherwise a grounded frame resets the count to zero.
			if( isJump)
			{
				jumpTime ++;
				isJump = false;
			}
			else
			{
				isJump = false;
				jumpTime = 0;
			}
		}else//如果没有踩到道具，在空中跳了一次
		{
			if(isJump)
			{
				jumpTime ++;
				isJump = false;
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			if(footColli.isGround)
			{

				// Clearing vertical speed first gives each impulse the same height however fast
				// the body was falling.
				rigidbody.velocity = new Vector3(rigidbody.velocity.x,0,0);
				rigidbody.AddForce(0,jumpSpeed,0,ForceMode.Impulse);
				isJump = true;
			}else if(jumpTime < maxJumpTime)
			{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x,0,0);
				rigidbody.AddForce(0,doubleJumpSp,0,ForceMode.Impulse);
				isJump = true;
			}
		}

			// A click already handled this frame skips touch input, so one press cannot jump
			// twice.
			if(Input.touchCount == 0 || Input.GetMouseButtonDown(0)) return;
			
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if(footColli.isGround)
				{
					
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,0,0);
					rigidbody.AddForce(0,jumpSpeed,0,ForceMode.Impulse);
					isJump = true;
				}else if(jumpTime < maxJumpTime)
				{
					rigidbody.velocity = new Vector3(rigidbody.velocity.x,0,0);
					rigidbody.AddForce(0,doubleJumpSp,0,ForceMode.Impulse);
					isJump = true;
				}
			}
	}
	void FixedUpdate()
	{
		if(!isGame)
		{
			return;
		}

		if(!isLose)
		{
			this.transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
	}
}
