/*
 * Keeps a list of AI targets that enter this object's trigger. While locking is on and all four
 * input axes read exactly zero, it turns this object to face the current target on the horizontal
 * plane if that target has a v_AIMotor and is within LockOnDistance. OnTriggerEnter feeds Targets
 * and seeds target, and GetTargetTransform prunes and sorts the list by distance and returns the
 * closest entry. ToggleTargetLock flips locking only when a target exists.
 */
using Invector;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LockOn_Target : MonoBehaviour
{
    public Transform target;
    public List<Transform> Targets = new List<Transform>();

    public float LockOnDistance;
    private bool LockTarget = true;
    
    public GameObject TargetLockButton;
    private Transform TempTarget;

    public void ToggleTargetLock()
    {
        if (target == null)
        {
            return;
        }

        LockTarget = !LockTarget;
    }

    private void FixedUpdate()
    {
        if (!LockTarget)
        {
            return;
        }

        // Any movement or look input suspends facing and retargeting for that physics step.
        if (CrossPlatformInputManager.GetAxis("Horizontal") == 0 &&
          CrossPlatformInputManager.GetAxis("Vertical") == 0 &&
          CrossPlatformInputManager.GetAxis("Mouse X") == 0 &&
          CrossPlatformInputManager.GetAxis("Mouse Y") == 0)
        {
            if (target != null)
            {
                if (Vector3.Distance(transform.position, target.position) <= LockOnDistance && target.GetComponent<v_AIMotor>())
                {
                    // Uses this object's own height so the rotation is yaw only.
                    transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
                }
                else
                {
                    target = GetTargetTransform();
                }
            }

            // Runs even after a LookAt, so the target is re-picked as the nearest on each idle
            // step.
            target = GetTargetTransform();

        }

        /////Cleans up target list
        for (int i = 0; i < Targets.Count; i++)
        {
            if (Targets[i] == null)
            {
                Targets.RemoveAt(i);
            }
        }

    }
    
    void OnTriggerEnter(Collider other)
    {
        // Stores the motor's transform rather than the entered collider, so several colliders of
        // one AI add a single entry.
        if (other.transform.GetComponentInParent<v_AIMotor>() && (!Targets.Contains(other.transform.GetComponentInParent<v_AIMotor>().transform)))
        {
            Targets.Add(other.transform.GetComponentInParent<v_AIMotor>().transform);

            if (target == null)
                target = other.transform.GetComponentInParent<v_AIMotor>().transform;
        }
    }

    public Transform GetTargetTransform()
    {
        if (Targets.Count > 0)
        {
            SortTargets();

            if (Targets.Count > 0)
            {
                return Targets[0];
            }
        }
        return null;
    }
    
    void SortTargets()
    {
        ////Removes unwanted targets
        foreach (Transform c in Targets)
        {
            if (c == null || !c.gameObject.activeInHierarchy)
            {
                Targets.Remove(c);
                return;
            }
            if(!c.GetComponent<v_AIMotor>())
            {
                Targets.Remove(c);
                return;
            }
        }

        ////Sorts targets by distance
        Targets.Sort(delegate (Transform c1, Transform c2)
            {
                // Null entries are measured at infinite distance so they sort last.
                return Vector3.Distance(transform.position, c1 != null ? c1.position : Vector3.one * float.PositiveInfinity).CompareTo(Vector3.Distance(transform.position, c2 != null ? c2.position : Vector3.one * float.PositiveInfinity));
            });
    }
}
