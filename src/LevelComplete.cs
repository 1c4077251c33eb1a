/*
 * Counts enemy kills against a per-level target and, when the target is reached, fades the camera,
 * saves the next unlocked level and shows the completion dialog 0.8 seconds later. Other code
 * raises the static enemeydead flag and increments Enemeycount, and Update consumes the flag and
 * runs the check, so the count must be updated before the flag is set. The dialog step freezes the
 * player motor through its timeScale and silences every audio source except the completion sound
 * and the object named ButtonSound. Start resets the kill count and reads the selected level and
 * saved progress once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
    public GameObject levelCompleteDialog;
    int count,totalevelsPlayed;
    public Slider slidr;
    bool Startcollect;
    public AudioSource LevelCompleteSound;
    AudioSource[] allSources;
    public static bool enemeydead;
    public static int Enemeycount;
    int currentlevel;
    public GameObject RateusPanel;
    /// <summary>
    /// Store id used to build the rating page address in RateUsLink.
    /// </summary>
    string Packge_name = "com.CALLATRO.city.hero.criminal.rescue";
    // Start is called before the first frame update
    void Start()
    {
        
         Packge_name = "com.CALLATRO.city.hero.criminal.rescue";
        // Lets MainMenu's Start consider showing its interstitial on the next menu load.
        MainMenu.MainMenuAdd = true;
        Startcollect = true;
        // Static, so it survives scene loads; zeroing it here keeps kills from a previous run from
        // counting.
        Enemeycount = 0;
          // Read once here, and the Mathf.Max calls below compare against this snapshot.
          totalevelsPlayed = PlayerPrefs.GetInt("LevelComplete");
        currentlevel = PlayerPrefs.GetInt("selectedIndex");
    }

    // Update is called once per frame
    void Update()
    {
        // The check runs once for each kill that sets enemeydead, and the flag is cleared here.
        if (enemeydead)
        {
            enemeydead = false;
            LevelComplete_check();
        }



       
        
       
    }
    void MuteSound()
    {
        // FindObjectsOfType returns active components only, so sources on inactive objects keep
        // their state.
        allSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource a in allSources)
        {
            a.enabled = false;
        }
        // Re-enabled after the blanket disable, because LevelCompleteSound is itself one of the
        // sources just turned off.
        LevelCompleteSound.enabled = true;
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().enabled = true;
        LevelCompleteSound.Play();
    }
    void LevelComplete_check()
    {
        // Kill targets per level are 1, 3, 4, 6, 5, 5, 6, 9, 5, 8. "LevelComplete" holds the
        // highest unlocked level, so replaying an earlier level never lowers it, and level 10 leaves
        // it at 10.
        switch (currentlevel)
        {
            case 1:
                // This is an equality test, so completion fires on the kill that brings the count
                // exactly to the target; for example, level 2 completes when the third kill is
                // processed.
                if (Enemeycount == 1)
                {
                    FadeEffects();
                    // Example: replaying level 1 with saved progress 5 writes Max(2, 5) = 5, which
                    // keeps later levels unlocked.
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(2, totalevelsPlayed));
                    Invoke("SetLFPanelTrue", 0.8f);
                    
                }

                break;
            case 2:
                if (Enemeycount == 3)
                {
                    FadeEffects();
                   
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(3, totalevelsPlayed));
                    Invoke("SetLFPanelTrue", 0.8f);
                }
                break;
            case 3:
                if (Enemeycount == 4)
                {
                    FadeEffects();
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(4, totalevelsPlayed));
                    // Levels 3, 6, 8 and 10 also open the rating prompt alongside the completion
                    // dialog.
                    RateusPanel.SetActive(true);
                    Invoke("SetLFPanelTrue", 0.8f);
                }
                break;

            case 4:
                if (Enemeycount == 6)
                {
                    FadeEffects();
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(5, totalevelsPlayed));
                    Invoke("SetLFPanelTrue", 0.8f);
                    
                }
                break;
            case 5:
                if (Enemeycount == 5)
                {
                    FadeEffects();
                    Invoke("SetLFPanelTrue", 0.8f);
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(6, totalevelsPlayed));
                }
                break;
            case 6:
                if (Enemeycount == 5)
                {
                    FadeEffects();
                    Invoke("SetLFPanelTrue", 0.8f);
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(7, totalevelsPlayed));
                    RateusPanel.SetActive(true);
                }
                break;
            case 7:
                if(Enemeycount == 6)
                {
                    FadeEffects();
                    Invoke("SetLFPanelTrue", 0.8f);
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(8, totalevelsPlayed));
                }
                    break;
            case 8:
                if (Enemeycount == 9)
                {
                    FadeEffects();
                    Invoke("SetLFPanelTrue", 0.8f);
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(9, totalevelsPlayed));
                    RateusPanel.SetActive(true);
                }
                    break;
            case 9:
                if (Enemeycount == 5)
                {
                    FadeEffects();
                    Invoke("SetLFPanelTrue", 0.8f);
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(10, totalevelsPlayed));
                }
                break;
            case 10:
                if(Enemeycount == 8)
                {
                    FadeEffects();
                    RateusPanel.SetActive(true);
                    Invoke("SetLFPanelTrue", 0.8f);
                    PlayerPrefs.SetInt("LevelComplete", Mathf.Max(10, totalevelsPlayed));
                }
                break;
        }
    }
    void SetLFPanelTrue()
    {
        levelCompleteDialog.SetActive(true);
        // A motor timeScale of zero halts the Invector player; Unity's Time.timeScale is left
        // unchanged here.
        Invector.vThirdPersonMotor.timeScale = 0;
        MuteSound();
    }
    void FadeEffects()
    {
        // Starts a fade-from and a fade-to on iTween's camera fade in the same frame.
        fadein();
        fadeout();
    }

    void  fadein()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(2, 2);
    }

    void  fadeout()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(0, 1);
    }
    public void RateUsLink()
    {
        // Concatenates the stored package id into the store's details page address with an English
        // locale.
        string original_url = "https://play.google.com/store/apps/details?id=" + Packge_name + "&hl=en";
        Application.OpenURL(original_url);
    }
    public void closeRateUsPanel()
    {
        RateusPanel.SetActive(false);
    }
}
