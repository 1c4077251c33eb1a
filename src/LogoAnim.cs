using UnityEngine;

public class LogoAnim : MonoBehaviour
{
    public Animator anim;

    // Use this for initialization
    void Start () {}

    // Update is called once per frame
    void Update () {}

    public void AnimateLogo()
    {
            anim.SetBool("Logo", true);
    }
    
    /// <summary>
    /// Clears the same Logo bool that AnimateLogo sets.
    /// </summary>
    public void AnimateLogoFale()
    {
            anim.SetBool("Logo", false);
    }
    
}
