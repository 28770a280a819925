/*
 * Holds a singleton list of audio sources indexed by role, and mutes or unmutes them all. The
 * choice is kept in the PlayerPrefs key soundState, with 0 for on and 1 for muted. That key is
 * deleted on quit, so every launch starts unmuted.
 */
using UnityEngine;
using UnityEngine.UI;

public class soundmenger : MonoBehaviour
{
	public AudioSource[] player;

	public GameObject soundoffbutton;

	public int soundstate;

	public int i;

    public static soundmenger instance
    {
        get;
        private set;
    }

	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.DeleteKey("soundState");
	}

	void Start()
	{
		if (PlayerPrefs.HasKey("soundState")) 
		{
			soundstate = PlayerPrefs.GetInt("soundState");
			if (soundstate == 0) 
			{
				GUIManager.GuiInstance.soundoffbutton.SetActive (false);
			}
			else {
				StopAllSounds();
				GUIManager.GuiInstance.soundoffbutton.SetActive (true);
			}
		}
		else {
			SoundBtnOn ();
		}
	}

	public void SoundBtnTap()
	{
		
		// The toggle reads the mute state of player[i], where i is this public field.
		if (player[i].mute) 
		{
			PlayerPrefs.SetInt ("soundState", 0);
			soundstate = 0;
			SoundBtnOn ();
			soundoffbutton.SetActive(false);
		}
		else 
		{
			PlayerPrefs.SetInt ("soundState", 1);
			soundstate = 1;
            StopAllSounds();
			soundoffbutton.SetActive(true);
		}
	}
	public void SoundBtnOn()
	{
		for (int i = 0; i < player.Length; i++)
		{
			player[i].mute = false;
		}
	}
   
    public void pauseSounds()
    {
        // Starting at 1 leaves player[0] unaffected by pause and resume.
        for(int i=1;i<player.Length;i++)
        {
            player[i].Pause();
        }
    }
    
    public void ResumeSounds()
    {
        for(int i=1;i<player.Length;i++)
         {
          player[i].UnPause();
         }
    }
	
	public void ZombieAttack()
	{
		// Each of these play methods starts its clip only if it is not already playing, so
		// repeated calls never restart it.
		if (player[2].isPlaying) 
		{

		}
		else {
			player[2].Play();
		}
	}

	public void ZombieSound()
	{
		if (player[1].isPlaying) 
		{

		}
		else {
			player[1].Play();
		}
	}
	public void Shotgun()
	{
		if (player[4].isPlaying) 
		{
			
		}
		else {
			player[4].Play();
		}
	}

	public void playerdead()
	{
		if (player[3].isPlaying) 
		{
			
		}
		else {
			player[3].Play();
		}
	}
	public void Collectable()
	{
		if (player[0].isPlaying) 
		{
			
		}
		else {
			player[0].Play();
		}
	}

	public void stopAnimAtk()
	{
		// Touches indices 3 through 7, so at least eight sources are required.
		for (int i = 3; i < 8; i++)
		{
			player [i].Pause();
		}
	}

    public void StopAllSounds()
    {
        for (int i = 0; i < player.Length; i++)
        {
            player[i].mute = true;
        }
    }
}
