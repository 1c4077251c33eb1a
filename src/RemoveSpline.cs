using UnityEngine;

public class RemoveSpline : MonoBehaviour
{
    bool trigerOnce;
    // Start is called before the first frame update
    void Start()
    {
        trigerOnce = true;
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    private void OnTriggerEnter(Collider other)
    {
        // Pauses this object's spline while the player is inside the trigger.
        if(other.tag =="Player" && trigerOnce)
        {
            trigerOnce = false;
            GetComponent<SWS.splineMove>().Pause(0);
        }
    }
    /// <summary>
    /// Resumes the spline when the player leaves the trigger.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if(other.tag =="Player")
        {
            trigerOnce = true;
            Debug.Log("reume spli");
            GetComponent<SWS.splineMove>().Resume();
        }
    }
}
