/*
 * Each frame, enables or disables the parent object's MeshRenderer to match the visibility flag of
 * this object's CameraRenderCheck.
 */
using UnityEngine;
public class CarMeshRenderer : MonoBehaviour
{
    CameraRenderCheck checkVisible;
    public bool camcheck;

    void Start()
    {
        // Fetched once; Update assumes the component exists on this GameObject.
        checkVisible = GetComponent<CameraRenderCheck>();
    }
    void Update()
    {
        if (checkVisible.isVisible)
        {
            transform.parent.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            transform.parent.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
