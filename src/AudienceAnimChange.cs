/*
 * Drives an Animator's anim_id with random values, re-rolled every frame the layer-0 state isn't
 * idle.
 */
using UnityEngine;

public class AudienceAnimChange : MonoBehaviour {
	private Animation anim;
	private Animator animate;

	void Start () {
		
		anim = gameObject.GetComponent<Animation>();
		animate = gameObject.GetComponent<Animator>();
		
		// Integer Random.Range excludes 4, so anim_id is 0–3.
		int AnimID = Random.Range(0, 4);
		animate.SetInteger("anim_id", AnimID);
		
	}

	void Update () {
		bool state=animate.GetCurrentAnimatorStateInfo(0).IsName("idle");
		if(!state)
		{
		int AnimID = Random.Range(0, 4);
		animate.SetInteger("anim_id", AnimID);
		}
	}

}
