/*
 * Plays a missile sequence when the shared fail timer drops below zero: it fades, switches to the
 * missile camera and starts the path's spline mover. nextpoint restarts that mover from point 5 on
 * the reverted camera. blast plays the explosion, activates every Bomb object and raises the
 * static Lfstatus, which LevelFailManager consumes to show its fail panel.
 */
using UnityEngine;

public class MissileMove : MonoBehaviour
{
    public GameObject path, MainCamera, MissileCamera,MissileRevertedCamera,misileparticle;
    public GameObject[] Bomb;
    public AudioClip[] Sounds;
    public AudioSource src;
    public AudioClip BlastSound;
    bool trigeronce;
    public static bool Lfstatus;
    // Start is called before the first frame update
    void Start()
    {
        // Static, so Start clears any value left over from an earlier scene.
        Lfstatus = false;
        trigeronce = true;
    }

    // Update is called once per frame
    void Update()
    {
       
        if (LevelFailManager.currenttime<0 && trigeronce)
        {
            trigeronce = false;
            FadeEffects();
            MissileCamera.SetActive(true);
            MainCamera.SetActive(false);
            path.GetComponent<SWS.splineMove>().StartMove();
            misileparticle.SetActive(true);
        }
    }
    public void blast()
    {
        src.PlayOneShot(BlastSound);
        for (int i = 0; i < Bomb.Length; i++)
        {
           Bomb[i].SetActive(true);
        }
        Lfstatus = true;
    }
    public void nextpoint()
    {
        FadeEffects();
        path.GetComponent<SWS.splineMove>().startPoint = 5;
        path.GetComponent<SWS.splineMove>().StartMove();
        MissileRevertedCamera.SetActive(true);
        MissileCamera.SetActive(false);
    }
    void fadein()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(1, 1);
    }

    void fadeout()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(0, 1);
    }
    void FadeEffects()
    {
        fadein();
        // Unlike the other scripts' fades, the fade-out here is delayed by one second after the
        // fade-in.
        Invoke("fadeout", 1);
    }
}
