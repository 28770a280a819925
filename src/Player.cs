/*
 * Runs the player in a three-lane endless runner. Each Update reads a mouse or touch swipe, counts
 * down the jump cooldown and pushes the player forward along z. It also steps any lane change in
 * progress and applies gravity through the CharacterController. Swipes lead to swipeLeft,
 * swipeRight or JumpButton, and those start lane moves or a delayed jump. OnTriggerEnter handles
 * death, score bonuses, coins and forced jumps. Death and scoring write to the GUIManager and
 * soundmenger singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public class Player : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the most recently awakened Player is the one returned by PlayerInstance.
	/// </summary>
	private static Player playerinstance;

	private bool sasta;

	/// <summary>
	/// Only the x coordinate of these anchors is used. Lane 1 sits between lane 2 (reached by a
	/// left swipe) and lane 3 (reached by a right swipe).
	/// </summary>
	public Transform position1;

	public Transform position2;

	public Transform position3;

	/// <summary>
	/// At most one of these four flags is true at a time, because the swipe methods start a move
	/// only when all four are false and the controller is grounded.
	/// </summary>
	private bool moveFromPos1ToPos2 = false;

	private bool moveFromPos2ToPos1 = false;

	private bool moveFromPos1ToPos3 = false;

	private bool moveFromPos3ToPos1 = false;

	/// <summary>
	/// Seconds since the current lane change began. The lerp uses timeMove*4, so the player reaches
	/// the new lane after 0.25 s, and the flag clears once 0.5 s has passed.
	/// </summary>
	private float timeMove = 0f;

	public float speed = 10f;

	/// <summary>
	/// Holds 1, 2 or 3 and changes only when a lane move finishes, not when it starts.
	/// </summary>
	private int currentPos = 1;

	public float jumpspeed = 10.0f;
	public float deathjumpspeed = 10.0f;

	public float gravity = 20.0f;

	/// <summary>
	/// Only y is ever changed. Gravity lowers it every frame, and a jump replaces it with the jump
	/// speed.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;

	public GameObject horseRun;

	/// <summary>
	/// Jump cooldown in seconds. JumpButton and DeathJump succeed only at or below zero and then
	/// reset it to 1.25, so no jump is possible in the first 1.25 s.
	/// </summary>
	private float timerStep = 1.25f;

	public GameObject pauseCamera;
	
	public static Player PlayerInstance {
		get {
			return playerinstance;
		}
	}
	
	private CharacterController controller;

	public Animator anim;
	public int horseNum;

	public GameObject cam;

	void Awake() {
		playerinstance = this;
	}

	void Start(){
		controller = GetComponent<CharacterController>();
		transform.position = position1.position;
		currentPos=1;
		anim.SetInteger ("ArcherAnim", 0);
		GUIManager.GuiInstance.coinSlider.value = 0;
	}
	public Vector2 findDirection;

	public Vector2 startPoint;
	public Vector2 endPoint;
	void Update()
	{
		#region Touch Swipe
		// Touch Swipe
		if (Input.GetButtonDown ("Fire1")) {
			startPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}

		if (Input.GetButtonUp ("Fire1")) {
			endPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
			swipeDirection ();
		}

		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				startPoint = Input.touches [0].position;
			}
		}

		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				endPoint = Input.touches [0].position;
				swipeDirection ();
			}
		}
		#endregion
		#region Timer
		timerStep -= Time.deltaTime;
		#endregion
		
		#region Run Runner Run
		// Forward motion is a fixed 40 units per second and moves the transform directly, outside
		// the CharacterController.
		gameObject.transform.position += new Vector3 (0f, 0f, Time.deltaTime*40f);
		#endregion
		
		if (moveFromPos1ToPos2) {
			// Once the timer is at or past 0.5 the move ends. The lerp below then uses t of 2 or
			// more, which clamps to 1, so the player finishes exactly on the target lane's x.
			if(timeMove >= 0.5f) {
				transform.position = new Vector3(position1.position.x,transform.position.y,transform.position.z);
				transform.localEulerAngles = new Vector3(0,0,0);
				moveFromPos1ToPos2 = false;
				currentPos = 2;
			}
			timeMove += Time.deltaTime;
			transform.position = Vector3.Lerp(new Vector3(position1.position.x,transform.position.y,transform.position.z),new Vector3(position2.position.x,transform.position.y,transform.position.z),timeMove*4);
		}

		if (moveFromPos2ToPos1) {
			if(timeMove >= 0.5f) {
				transform.position = new Vector3(position2.position.x,transform.position.y,transform.position.z);
				transform.localEulerAngles = new Vector3(0,0,0);
				moveFromPos2ToPos1 = false;
				currentPos = 1;
			}
			timeMove += Time.deltaTime;
			transform.position = Vector3.Lerp(new Vector3(position2.position.x,transform.position.y,transform.position.z),new Vector3(position1.position.x,transform.position.y,transform.position.z),timeMove*4);
		}

		if (moveFromPos1ToPos3) {
			if(timeMove >= 0.5f) {
				transform.position = new Vector3(position1.position.x,transform.position.y,transform.position.z);
				transform.localEulerAngles = new Vector3(0,0,0);
				moveFromPos1ToPos3 = false;
				currentPos = 3;
			}
			timeMove += Time.deltaTime;
			transform.position = Vector3.Lerp(new Vector3(position1.position.x,transform.position.y,transform.position.z),new Vector3(position3.position.x,transform.position.y,transform.position.z),timeMove*4);
		}
		
		if (moveFromPos3ToPos1) {
			if(timeMove >= 0.5f) {
				transform.position = new Vector3(position3.position.x,transform.position.y,transform.position.z);
				transform.localEulerAngles = new Vector3(0,0,0);
				moveFromPos3ToPos1 = false;
				currentPos = 1;
			}
			timeMove += Time.deltaTime;
			transform.position = Vector3.Lerp(new Vector3(position3.position.x,transform.position.y,transform.position.z),new Vector3(position1.position.x,transform.position.y,transform.position.z),timeMove*4);
		}
		
		// Gravity is applied even while grounded. This Move call also updates isGrounded, which
		// the swipe and jump methods check.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}

	/// <summary>
	/// A swipe counts only past 30 pixels, and vertical wins ties. For example, from (100,100) to
	/// (150,120) gives x 50 and y 20, so it is a right swipe. Downward swipes are ignored.
	/// </summary>
	public void swipeDirection(){
		findDirection.x = endPoint.x-startPoint.x;
		findDirection.y = endPoint.y-startPoint.y;
		if (findDirection.y >= 30 && findDirection.y >= Mathf.Abs(findDirection.x)) {
			JumpButton();
			Debug.Log("JumpUp "+findDirection.y);
		}else if (findDirection.x >= 30) {
			swipeRight();
			Debug.Log("Right "+findDirection.x);
		}else if (findDirection.x <= -30) {
			swipeLeft();
			Debug.Log("Left "+findDirection.x);
		}
	}
	
	public void swipeRight() {
		if (currentPos == 2) {
			if(controller.isGrounded && moveFromPos1ToPos2 == false && moveFromPos2ToPos1 == false && moveFromPos3ToPos1 == false && moveFromPos1ToPos3 == false){
				moveFromPos2ToPos1 = true;
				// Yaw tilts 10 degrees toward the move and resets to 0 when the move ends.
				transform.localEulerAngles = new Vector3(0,10,0);
				timeMove = 0f;
			}
		} else if (currentPos == 1) {
			if(controller.isGrounded && moveFromPos1ToPos2 == false && moveFromPos2ToPos1 == false && moveFromPos3ToPos1 == false && moveFromPos1ToPos3 == false){
				moveFromPos1ToPos3 = true;
				transform.localEulerAngles = new Vector3(0,10,0);
				timeMove = 0f;
			}
		}
	}

	public void swipeLeft() {
		if (currentPos == 1) {
			
			if(controller.isGrounded && moveFromPos1ToPos2 == false && moveFromPos2ToPos1 == false && moveFromPos3ToPos1 == false && moveFromPos1ToPos3 == false){
				moveFromPos1ToPos2 = true;
				transform.localEulerAngles = new Vector3(0,-10,0);
				timeMove = 0f;
			}
		}
		if (currentPos == 3) {
			if(controller.isGrounded && moveFromPos1ToPos2 == false && moveFromPos2ToPos1 == false && moveFromPos3ToPos1 == false && moveFromPos1ToPos3 == false){
				moveFromPos3ToPos1 = true;
				transform.localEulerAngles = new Vector3(0,-10,0);
				timeMove = 0f;
			}
		}
	}

	/// <summary>
	/// Gives the jump's upward velocity and halves the controller radius for 0.2 s, restored by
	/// JumpTime. The animation returns to running after 0.75 s.
	/// </summary>
	public void HorseJumpState(){
		Debug.Log("JUMP HORSE"+gameObject.name);
		moveDirection.y = jumpspeed;
		controller.radius *= 0.5f;
		Invoke ("JumpTime", 0.2f);
		Invoke ("HorseRunState", 0.75f);
	}
	
	public void HorseDeathJumpState(){
		Debug.Log("JUMP HORSE"+gameObject.name);
		moveDirection.y = deathjumpspeed;
		controller.radius *= 0.5f;
		Invoke ("DeathJumpTime", 0.4f);
		Invoke ("HorseRunState", 0.75f);
	}

	public void HorseRunState(){
		anim.SetInteger("ArcherAnim",0);
	}
	public void HorseIdleState(){
		anim.SetInteger("horse",5);
	}

	void JumpTime(){
		controller.radius *= 2f;
	}

	void DeathJumpTime(){
		controller.radius *= 2f;
	}

	public void JumpButton()
	{
		Debug.Log("timer" + timerStep);
		
		if (timerStep <= 0f && controller.isGrounded) {
			timerStep = 1.25f;
			anim.SetInteger("ArcherAnim",1);
			Invoke("HorseJumpState", 0.00001f);
		}
	}

	public void DeathJump()
	{
		Debug.Log("timer" + timerStep);
		
		if (timerStep <= 0f && controller.isGrounded) {
			timerStep = 1.25f;
			anim.SetInteger("ArcherAnim",1);
			Invoke("HorseDeathJumpState", 0.00002f);
		}
	}
	private bool gameOver;

	private bool dying;

	/// <summary>
	/// The gameOver flag makes the game-over panel, obstacle cleanup and score check run once.
	/// </summary>
	void GameOveronTriggerEnter()
	{
		if (!gameOver) 
		{
			gameOver = true;
			GUIManager.GuiInstance.gameOver.SetActive (true);
			GUIManager.GuiInstance.GrassObstaclesDestroy();
			Time.timeScale = 0f;
			GUIManager.GuiInstance.scorecheck();
		}
	}
	
	void DisableScript()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		
		foreach (GameObject player in players) 
		{
			player.GetComponent<Player>().enabled = false;
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		// The dying flag admits only the first fatal trigger. It freezes time, collapses the
		// controller, drops the player to y 0 and disables this component. The game-over screen is
		// scheduled for 2 s later.
		if ((coll.gameObject.tag == "ZombieDeathColliders" || coll.gameObject.tag == "hurdle" || coll.gameObject.tag == "terrainCollider" || coll.gameObject.tag == "bridgehurdles") && !dying) {
			Debug.Log("death"+ coll.gameObject.tag);
			Time.timeScale = 0f;
			dying = true;
			GetComponent<BoxCollider>().enabled = false;
			anim.SetInteger("ArcherAnim",2);
			gameObject.GetComponent<CharacterController>().radius = 0;
			gameObject.GetComponent<CharacterController>().height = 0;
			gameObject.transform.position = new Vector3(transform.position.x,0,transform.position.z);
			if (coll.gameObject.tag == "ZombieDeathColliders") {
				coll.gameObject.transform.parent.GetComponent<ZombieAttack>().enabled=false;
			}
			GetComponent<Player>().enabled=false;
			pauseCamera.SetActive(false);
			soundmenger.instance.playerdead();
			Invoke("GameOveronTriggerEnter",2f);
			GUIManager.GuiInstance.gamePanel.SetActive(false);
			if(coll.gameObject.tag == "ZombieDeathColliders"){
				coll.gameObject.transform.parent.gameObject.GetComponent<Animator>().SetInteger("ZombieAnim",3);
			}
		}
		// Bonus tags add a fixed amount times the coin multiplier. With coin at 2, for example, a
		// Double adds 50.
		if (coll.gameObject.tag == "Single") {
			GUIManager.GuiInstance.score += 15*GUIManager.GuiInstance.coin;
		}

		if (coll.gameObject.tag == "Double") {
			GUIManager.GuiInstance.score += 25*GUIManager.GuiInstance.coin;
		}

		if (coll.gameObject.tag == "Tripple") {
			GUIManager.GuiInstance.score += 40*GUIManager.GuiInstance.coin;
		}

		if (coll.gameObject.tag == "Forth") {
			GUIManager.GuiInstance.score += 50*GUIManager.GuiInstance.coin;
		}

		if (coll.gameObject.tag == "Coins") {

			Debug.Log("Coins", coll.gameObject);
			// When the coin slider reaches its max value it wraps to 0 and raises the multiplier
			// by one.
			GUIManager.GuiInstance.coinSlider.value ++;
			if(GUIManager.GuiInstance.coinSlider.value == GUIManager.GuiInstance.coinSlider.maxValue){
				GUIManager.GuiInstance.coinSlider.value = 0;
				GUIManager.GuiInstance.coin ++ ;
			}

			// Each lane flings the collected coin with a different impulse before it is destroyed
			// one second later.
			if(currentPos == 1){
				coll.gameObject.GetComponent<Rigidbody>().AddForce(-50,200,0,ForceMode.Impulse);
			}
			if(currentPos == 2){
				coll.gameObject.GetComponent<Rigidbody>().AddForce(-70,300,0,ForceMode.Impulse);
			}
			if(currentPos == 3){
				coll.gameObject.GetComponent<Rigidbody>().AddForce(-200,400,0,ForceMode.Impulse);
			}

			Destroy(coll.gameObject,1);
			soundmenger.instance.Collectable();
		}

		// Forced jumps still need the cooldown to be over and the player to be grounded.
		if(coll.gameObject.tag == "deathjump"){
			DeathJump();
		}
	}
}
