/*
 * When a Player-tagged collider first enters this trigger, it sets the shared fail timer to 250,
 * switches three hostages' animators to Run and, half a second later, starts each hostage's spline
 * mover. The public StopHostage methods each clear one hostage's Run flag and destroy that
 * hostage's object. Start caches the animators and movers from the three assigned objects, and
 * every later call relies on that cache.
 */
using UnityEngine;

public class FreeHostages : MonoBehaviour
{
    Animator anim1, anim2, anim3;
    SWS.splineMove h1, h2, h3;
    public GameObject h1obj,h2obj,h3obj;
    bool h1destroy,h2destroy, h3destroy;
    /// <summary>
    /// Cleared on the first Player entry, so later entries neither reset the timer nor restart the
    /// hostages.
    /// </summary>
    bool trigerOnce;
    // Start is called before the first frame update
    void Start()
    {
        anim1 = h1obj.GetComponent<Animator>();
        anim2 = h2obj.GetComponent<Animator>();
        anim3 = h3obj.GetComponent<Animator>();
       
        h1 = h1obj.GetComponent<SWS.splineMove>();
        h2 = h2obj.GetComponent<SWS.splineMove>();
        h3 = h3obj.GetComponent<SWS.splineMove>();
        trigerOnce = true;
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player" && trigerOnce)
        {
            LevelFailManager.currenttime = 250f;
            trigerOnce = false;
            anim3.SetBool("Run", true);
          anim1.SetBool("Run", true);
            anim2.SetBool("Run", true);
            Invoke("startSpline", 0.5f);

        }
    }
    public void startSpline()
    {
        h1.StartMove();
        h2.StartMove();
        h3.StartMove();
    }
    public void StopHostage1OnSplineEnd()
    {
        Debug.Log("H1 ANIMATOPR FALSE");
        anim1.SetBool("Run", false);
        h1destroy = true;
        Object.Destroy(h1obj);
    }
    public void StopHostage2OnSplineEnd()
    {
        anim2.SetBool("Run", false);
        h2destroy = true;
        Object.Destroy(h2obj);
    }
    public void StopHostage3OnSplineEnd()
    {
        anim3.SetBool("Run", false);
        h3destroy = true;
        Object.Destroy(h3obj);
    }
    private void OnBecameInvisible()
    {
        Debug.Log("onbecame Invisible");

    }
}
