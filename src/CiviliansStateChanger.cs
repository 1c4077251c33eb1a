/*
 * Makes a civilian stop on its spline path and play idle for three seconds, then walk on.
 */
using UnityEngine;

public class CiviliansStateChanger : MonoBehaviour
{

    public Animator anim;
    private SWS.splineMove sp;

    // Use this for initialization
    void Start()
    {
        anim.GetComponent<Animator>();
        sp = gameObject.GetComponent<SWS.splineMove>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeState() {
        anim.SetBool("idle", true);
       
        sp.Pause(0);

        // ChangeAgain runs after 3 seconds to clear idle and resume the spline.
        Invoke("ChangeAgain", 3f);
    }

    void ChangeAgain()
    {
        anim.SetBool("idle",false);
        sp.Resume();
    }
    
}
