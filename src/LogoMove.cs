/*
 * Each frame, mirrors into the Logo bool whether layer 0 is currently in the "LogoNew Animations"
 * state.
 */
using UnityEngine;

public class LogoMove : MonoBehaviour
{
    public Animator anim;

    private void Update()
    {
        bool islogoanim = anim.GetCurrentAnimatorStateInfo(0).IsName("LogoNew Animations");
        if(islogoanim == true )
        {
            anim.SetBool("Logo", true);
        }
        else
        {
            anim.SetBool("Logo", false);

        }
    }
}
