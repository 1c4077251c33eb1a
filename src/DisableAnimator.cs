using UnityEngine;
using Invector;

public class DisableAnimator : MonoBehaviour {
	
	Animator anim;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		// Lets the animator play for one second, then switches it off.
		Invoke ("disableAnimator", 1f);
	}
	
	// Update is called once per frame
	void Update () {

	}

	void disableAnimator(){
		anim.enabled = false;
	} 

}
