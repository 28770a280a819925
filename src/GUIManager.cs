/*
 * Runs the game's menus and in-game HUD from one scene. Start either shows the main menu or, after
 * a restart, goes straight into play through playGame. Update advances three timers (how-to-play
 * bar, audio start-up and camera glide), sets Time.timeScale from whether the pause menu is
 * visible, refreshes the coin and score texts and handles the Escape key. Escape handling depends
 * on the shared flags ins, mainMenu1 and ispaused, which the button handlers set. Scene changes
 * reload scene 0, so the restart choice is carried across the reload in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
	public GameObject gameView;
	public GameObject mainMenu;
	public GameObject mainMenuZombies;
	public GameObject gamePanel;
	public GameObject horseObjects;
	public GameObject obstaclesGeneration;
	public GameObject coinGenerator;
	public GameObject pauseMenu;
	public int coin = 1;
	public int a;
	public GameObject gameOver;
	public GameObject musicoffbutton;
	public GameObject soundoffbutton;
	public GameObject audioManager;
	public bool mainMenu1=false;
	public bool ispaused=false;
	public GameObject quit;
	public GameObject InstructionPanel;
	public GameObject howtoPlay;
	public GameObject camFollow;
	public bool camPosition;
	public string _RateUs;
	public string _MoreApps;
	/// <summary>
	/// Awake sets this to the most recently awakened instance, and other scripts read it through
	/// GuiInstance.
	/// </summary>
	static GUIManager guiInstance;
	public static GUIManager GuiInstance {
		get{
			return guiInstance;
		}
	}
	public Slider coinSlider;
	public float score;	
	public int BestScore;	
	public Text txt;
	public Text scoreText;
	public Text BestScoreText;
	float timeCount=0f;
	float audioTimer = 0f;
	public Text coinText;
	void Awake ()
	{
		guiInstance = this;
	}
	void Start ()
	{
		//Screen is On Mode
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		mainMenu1 = true;
		// The restart flag is stored in PlayerPrefs so it lasts across the scene reload in
		// restart(). It is cleared here so a later load shows the main menu again. Setting audioTimer
		// to 2 makes Update switch audioManager on in the first frame.
		if (PlayerPrefs.GetInt ("restart", 0) == 1) {
			PlayerPrefs.SetInt ("restart", 0);
			audioTimer = 2.0f;
			this.playGame ();
			howtoPlay.SetActive (false);
			audioManager.SetActive (true);
		}
		gameOver.SetActive (false);
	}

	/// <summary>
	/// This counts from scene load and restarts when playGame shows the how-to-play bar. Once it
	/// passes 3 seconds, the bar is hidden on every frame.
	/// </summary>
	float htpTimer;   /// how to play bar hiding time

	void Update ()
	{
		htpTimer += Time.deltaTime;
		if (htpTimer > 3) {
			
			howtoPlay.SetActive (false);
		}
		
		
		// audioManager is switched on once a second of scaled time has passed. While timeScale is
		// 0, deltaTime is 0, so none of these timers advance during a pause.
		audioTimer += Time.deltaTime;
		if (audioTimer > 1.0f) {
			audioManager.SetActive (true);
		}
		
		// The glide lerps from the current position toward targetPos, with t rising by 0.5 per
		// second. It ends after about two seconds, when timeCount passes 1 and both the flag and
		// the counter reset.
		if (moveCam == true) {
			timeCount+=Time.deltaTime * 0.5f;
			if (timeCount <= 1) {			
				
				camFollow.transform.localPosition = Vector3.Lerp (camFollow.transform.localPosition, targetPos, timeCount);
			}
			else {
				moveCam=false;
				timeCount=0;
				
			}
			
		}

		// timeScale is rewritten every frame from the pause menu's visibility, so a value set
		// elsewhere lasts only until the next Update.
		if (pauseMenu.activeSelf)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
		
		coinText.text = coin + " x";
		
		scoreText.text = score.ToString ("F0");
		
		// txt takes as many leading characters as the score has digits. For a score of 123.4, "F0"
		// gives "123" and the 100 branch keeps all three characters.
		txt.text = score.ToString ("F0").Substring (0, 1);
		if (score >= 10)
			txt.text = score.ToString ("F0").Substring (0, 2);
		if (score >= 100)
			txt.text = score.ToString ("F0").Substring (0, 3);
		if (score >= 1000)
			txt.text = score.ToString ("F0").Substring (0, 4);
		if (score >= 10000)
			txt.text = score.ToString ("F0").Substring (0, 5);
		if (score >= 100000)
			txt.text = score.ToString ("F0").Substring (0, 6);
		
		// Escape is checked in priority order: an open instructions panel closes first, otherwise
		// on the main menu Escape opens the quit dialog.
		if (ins == true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				instructionsPanelBack ();
			}
		} else if (mainMenu1 == true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				quit.SetActive (true);
				mainMenu.SetActive (false);		
				mainMenuZombies.SetActive (false);
				gamePanel.SetActive (false);
			}
		}
		// During play Escape toggles pause, but it does not pause while the game-over screen is
		// visible. ispaused makes the next press resume.
		if (mainMenu1 == false) {
			if (Input.GetKeyDown (KeyCode.Escape) && ispaused == false) {
				if (!gameOver.activeSelf) {
					PauseInPlayingMode ();
					ispaused = true;
				}
			} else if (Input.GetKeyDown (KeyCode.Escape) && ispaused == true) {
				ResumeInPauseMode ();
				ispaused = false;
			}
		}
	}

	int camIndex=0;
	bool moveCam = false;
	Vector3 targetPos;
	/// <summary>
	/// Cycles the camera view through 1, 2, 0 on successive calls. ChangeCam runs before moveCam is
	/// set, so the position snaps to the new target unless an earlier glide is still under way.
	/// </summary>
	public void InGameCamChange(){

		camIndex++;
		Debug.Log("Follow Camera");
		camIndex = camIndex%3;
		ChangeCam (camIndex);
		moveCam=true;
	}

	/// <summary>
	/// Sets the yaw at once and picks the glide target. A number outside 0 to 2 changes neither,
	/// but when no glide is running the camera still snaps to the previous target.
	/// </summary>
	public void ChangeCam(int num){
		if (num == 0) {
			camFollow.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			targetPos = Vector3.zero;
		}
		else if(num == 1) {
			camFollow.transform.localEulerAngles = new Vector3 (0f, 20, 0f);
			targetPos = new Vector3(-15f, -5f,0f);
		}
		else if(num == 2) {
			camFollow.transform.localEulerAngles = new Vector3 (0f, -20, 0f);
			targetPos = new Vector3(15f, 5f,0f);
		}
		if (moveCam == false) {
			camFollow.transform.localPosition = targetPos;
		}

	}
	
	
	/// <summary>
	/// Stores restart=1 so that Start in the reloaded scene calls playGame instead of leaving the
	/// main menu up.
	/// </summary>
	public void restart ()
	{
		howtoPlay.SetActive (false);
		
		PlayerPrefs.SetInt ("restart", 1);
		
		Application.LoadLevel (0);
		pauseMenu.SetActive (false);
		gamePanel.SetActive (true);
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Reloads scene 0 without setting the restart flag, so Start shows the main menu again.
	/// </summary>
	public void MainMenuGameOver ()
	{
		mainMenu1 = true;
		Time.timeScale = 1;
		Application.LoadLevel (0);
		pauseMenu.SetActive (false);
		gamePanel.SetActive (false);
	}

	public void MainMenu ()
	{
		mainMenu1 = true;
		Time.timeScale = 1;
		Application.LoadLevel (0);
		pauseMenu.SetActive (false);
		gamePanel.SetActive (false);
	}


	/// <summary>
	/// Applies the saved mute settings, where 0 means unmuted and any other value means muted; a
	/// missing key leaves the current mute state alone. It then restarts the how-to-play timer,
	/// resets the camera to view 0, swaps the menu objects for the game objects, enables the camera
	/// follow and sets the obstacle generator's timeStep to 2.5.
	/// </summary>
	public void playGame ()
	{		
		//music state

		if (PlayerPrefs.HasKey ("musicstate")) {
			int musicstate = PlayerPrefs.GetInt ("musicstate");
			if (musicstate == 0) {
				AudioManagerScript.AudioInstence.backGroundMusic.mute = false;

				
			} else {
				AudioManagerScript.AudioInstence.backGroundMusic.mute = true;
				
				
			}
			
		}
		
		//sound state Check
		
		if (PlayerPrefs.HasKey ("soundState")) {
			int sound = PlayerPrefs.GetInt ("soundState");
			if (sound == 0) {
				for (int i=0; i<soundmenger.instance.player.Length; i++) {
					soundmenger.instance.player [i].mute = false;						
				}			
				
			} else {
				
				for (int i=0; i<soundmenger.instance.player.Length; i++) {  
					soundmenger.instance.player [i].mute = true;						
				}
				
				
				
			}			
		}


			howtoPlay.SetActive (true);
			htpTimer = 0;

		ChangeCam (0);
		mainMenu1 = false;
		a = 1;
		gameOver.SetActive (false);
		gameView.SetActive (true);
		mainMenu.SetActive (false);
		mainMenuZombies.SetActive (false);		
		gamePanel.SetActive (true);
		horseObjects.SetActive (true);
		obstaclesGeneration.SetActive (true);
		coinGenerator.SetActive (true);
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <SmoothFollow> ().enabled = true;
		obstaclesGeneration.GetComponent<ObstaclesGenerator> ().timeStep = 2.5f;
	}

	/// <summary>
	/// Stops every object tagged Player or animator by disabling its Player or Animator component
	/// and sets timeScale to zero. Music is silenced through its volume, which leaves the mute flag
	/// set by playGame as it was. ResumeInPauseMode undoes each of these steps.
	/// </summary>
	public void PauseInPlayingMode ()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
		for (int i=0; i<players.Length; i++) {
			players [i].GetComponent<Player> ().enabled = false;			
		}
		
		GameObject[] animators = GameObject.FindGameObjectsWithTag ("animator");
		
		for (int i=0; i<animators.Length; i++) {
			animators [i].GetComponent<Animator> ().enabled = false;			
		}
		
		howtoPlay.SetActive (false);

		mainMenu1 = false;
		pauseMenu.SetActive (true);
		gamePanel.SetActive (false);
		AudioManagerScript.AudioInstence.backGroundMusic.volume = 0f;
		soundmenger.instance.pauseSounds ();
		Time.timeScale = 0;	
	}
	
	public void ResumeInPauseMode ()
	{
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
		for (int i=0; i<players.Length; i++) {
			players [i].GetComponent<Player> ().enabled = true;			
		}
		
		GameObject[] animators = GameObject.FindGameObjectsWithTag ("animator");
		for (int i=0; i<animators.Length; i++) {
			animators [i].GetComponent<Animator> ().enabled = true;			
		}
	
		mainMenu1 = false;
		pauseMenu.SetActive (false);
		gamePanel.SetActive (true);
		AudioManagerScript.AudioInstence.backGroundMusic.volume = 1f;
		soundmenger.instance.ResumeSounds ();
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Compares the truncated score with the stored best: for a score of 57.9 and a best of 50, 57
	/// becomes the new best. With no stored key the score is saved as it is, while the text shows
	/// it rounded by "F0".
	/// </summary>
	public void scorecheck ()
	{
		mainMenu1 = false;
		if (PlayerPrefs.HasKey ("BestScore")) {
			BestScore = PlayerPrefs.GetInt ("BestScore");
			if ((int)score > BestScore) {
				BestScore = (int)score;
				PlayerPrefs.SetInt ("BestScore", BestScore);
				BestScoreText.text = BestScore.ToString ("F0");
			} else {
				BestScoreText.text = BestScore.ToString ("F0");
			}
			
			
		} else {
			PlayerPrefs.SetInt ("BestScore", (int)score);
			BestScoreText.text = score.ToString ("F0");
		}
	}
	
	/// <summary>
	/// Stops obstacle and coin spawning by deactivating both generator objects.
	/// </summary>
	public void GrassObstaclesDestroy ()
	{
		obstaclesGeneration.SetActive (false);
		coinGenerator.SetActive (false);
		
	}
	
	public void YesQuit ()
	{
		Application.Quit ();
	}
	
	/// <summary>
	/// Closes the quit dialog that Escape opens on the main menu and shows the menu again.
	/// </summary>
	public void NoQuit ()
	{
		quit.SetActive (false);
		mainMenu.SetActive (true);
		mainMenuZombies.SetActive (true);
	}
	
	public void share ()
	{		
		SocialNetworks.ShareURL ("Into the zombie land", "https://play.google.com/store/apps/details?id=com.example.game");
	}
	
	public void moreapps ()
	{	
		Application.OpenURL (_MoreApps);
	}
	
	
	/// <summary>
	/// Setting ins makes the next Escape in Update close this panel through instructionsPanelBack.
	/// </summary>
	public void instructionsPanel ()
	{
		ins = true;
		InstructionPanel.SetActive (true);
		mainMenu.SetActive (false);
		mainMenuZombies.SetActive (false);
	}
	
	public bool ins = false;
	public void instructionsPanelBack ()
	{
		ins = false;
		InstructionPanel.SetActive (false);
		mainMenu.SetActive (true);
		mainMenuZombies.SetActive (true);		
	}
	
	
	
	
	
}
