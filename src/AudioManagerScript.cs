/*
 * Keeps the background music's mute state in sync with an off-indicator GameObject and the
 * PlayerPrefs key "musicstate", where 0 means playing and 1 means muted. Awake publishes this
 * component as the static instance, Start restores the saved state, and musicBtnTap flips the
 * state and saves it. Because the key is deleted on quit, the next launch finds no key and leaves
 * the music unmuted.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManagerScript : MonoBehaviour
{

    public AudioSource backGroundMusic;
    public static AudioManagerScript AudioInstence { private set; get; }
    public int musikstate;
    public GameObject musicoffbutton;

    private void Awake()
    {
        AudioInstence = this;
    }
   
    void OnApplicationQuit() {
        PlayerPrefs.DeleteKey("musicstate");
    }
    






    // Use this for initialization
    void Start()
    {
       
        if (PlayerPrefs.HasKey("musicstate"))
        {
            musikstate = PlayerPrefs.GetInt("musicstate");
            if (musikstate == 0)
            {
                // Start shows or hides the indicator through GUIManager's reference, while
                // musicBtnTap uses this component's own musicoffbutton field.
                GUIManager.GuiInstance.musicoffbutton.SetActive(false);
            }
            else
            {
                backGroundMusic.mute = true;
                GUIManager.GuiInstance.musicoffbutton.SetActive(true);
            }
        }
        else
        {
            backGroundMusic.mute = false;
        }
    }


    public void musicBtnTap()
    {
        if (AudioInstence.backGroundMusic.mute)
        {
            PlayerPrefs.SetInt("musicstate", 0);
            musikstate = 0;
            AudioInstence.backGroundMusic.mute = false;
            musicoffbutton.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("musicstate", 1);
            musikstate = 1;
            musicoffbutton.SetActive(true);
            AudioInstence.backGroundMusic.mute = true;
        }
    }




    // Update is called once per frame
    void Update()
    {

    }

    public void RunSound(int num)
    {

    }





}
