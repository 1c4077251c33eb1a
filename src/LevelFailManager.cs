/*
 * Each frame counts the shared static timer down and displays it. It opens the fail panel when
 * another script raises playerdead or MissileMove.Lfstatus, or, on level 5, when the companion
 * disappears. The timer method also holds per-level expiry branches gated by trigerOnce. The
 * fading paths call LfTrue after a delay, which freezes the player motor and silences all audio
 * except the fail sound and ButtonSound. Other scripts write currenttime directly to grant more
 * time, so Start's reset to maxtime must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailManager : MonoBehaviour
{
    public GameObject LFPanel;
    /// <summary>
    /// Static and shared: FreeHostages and destinationReached overwrite it, and MissileMove watches
    /// it drop below zero.
    /// </summary>
    public static float currenttime,maxtime=100;
    public Text timetext;
    public AudioSource Blast;
    public static bool playerdead;
    bool trigerOnce;
    public AudioSource LevelFailSound;
    AudioSource[] allSources;
    bool Level5;
   
    // Start is called before the first frame update
    void Start()
    {
        Invector.vThirdPersonMotor.timeScale = 1;
        currenttime = maxtime;
        if(PlayerPrefs.GetInt("selectedIndex")==5)
        {
            Level5 = true;
            
        }
        else
        {
            Level5 = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer();
        if (playerdead)
        {
            playerdead = false;
            FadeEffects();
            Invoke("LfTrue", 0.8f);
        }
        // On level 5, having no object tagged CompanionAI fails the level, once: Level5 is cleared.
        if(Level5 && GameObject.FindGameObjectWithTag("CompanionAI")==null)
        {
            Level5 = false;
            FadeEffects();
            Invoke("LfTrue", 0.8f);
        }
        if(MissileMove.Lfstatus)
        {
            MissileMove.Lfstatus = false;
            FadeEffects();
            Invoke("LfTrue", 2f);
        }
         

    }
    /// <summary>
    /// Invoked by name; it pauses through the Invector motor's timeScale, not Time.timeScale.
    /// </summary>
    void LfTrue()
    {
        LFPanel.SetActive(true);
        Invector.vThirdPersonMotor.timeScale = 0; MuteSound();
    }
    void timer()
    {
        currenttime -= Time.deltaTime;
        timetext.text =  currenttime.ToString();
        // Each expiry branch acts only while trigerOnce is true and then clears it. Level 8 fades
        // and calls LfTrue after 1 second, level 9 also plays Blast, and any other level shows the
        // panel at once and sets Time.timeScale to zero instead.
        if (currenttime < 0 && PlayerPrefs.GetInt("selectedIndex") == 8)
        {
            if (trigerOnce)
            {
                trigerOnce = false;
                FadeEffects();
                
                Invoke("LfTrue", 1);
            }
        }else
        if (currenttime < 0 && PlayerPrefs.GetInt("selectedIndex") == 9)
        {
            if (trigerOnce)
            {
                trigerOnce = false;
                FadeEffects();
                Blast.Play();
                Invoke("LfTrue",1);
            }
        }
        else if (currenttime < 0 && trigerOnce)
        {
            
            trigerOnce = false;
            LFPanel.SetActive(true);
            Time.timeScale = 0;
        }
    }

    void FadeEffects()
    {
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

    void MuteSound()
    {
        allSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource a in allSources)
        {
            a.enabled = false;
        }
        LevelFailSound.enabled = true;
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().enabled = true;
        LevelFailSound.Play();
    }
}
