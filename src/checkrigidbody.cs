using UnityEngine;

public class checkrigidbody : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys this object once its root has no Rigidbody; this is checked every frame.
        if(transform.root.GetComponent<Rigidbody>()==null)
        {
            Destroy(this.gameObject);
        }
    }
}
