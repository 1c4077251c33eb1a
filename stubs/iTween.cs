// Replacement for iTween's camera fade: one fade object whose alpha goes to the value asked over the time given.
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>The one fade object's tween, once CameraFadeAdd has made it.</summary>
    public static iTween cameraFade;
    public float alpha;
    float target, rate;

    public static GameObject CameraFadeAdd()
    {
        if (cameraFade == null) cameraFade = new GameObject("iTween Camera Fade").AddComponent<iTween>();
        return cameraFade.gameObject;
    }

    /// <summary>Sets alpha to amount at once, and takes it back to where it was over that time.</summary>
    public static void CameraFadeFrom(float amount, float time)
    {
        float back = cameraFade.alpha;
        cameraFade.alpha = amount;
        cameraFade.Fade(back, time);
    }

    public static void CameraFadeTo(float amount, float time) => cameraFade.Fade(amount, time);

    void Fade(float to, float time)
    {
        target = to;
        rate = System.Math.Abs(to - alpha) / time;
    }

    void Update()
    {
        alpha += Mathf.Clamp(target - alpha, -rate * Time.deltaTime, rate * Time.deltaTime);
    }
}
