/*
 * Each frame, checks whether the parent still has a v_AIController; once it is gone, destroys the
 * parent and either ends a boss fight (setting wave flags and saving an incremented wave count) or
 * destroys itself and counts a dead enemy in LevelComplete.
 */
using UnityEngine;
using Invector;

public class EnemyDestroyer : MonoBehaviour
{
	public v_AIController enemyScript;
	bool triggeronce;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Looked up every frame, so any value assigned to this public field is overwritten.
		enemyScript = transform.parent.GetComponent<v_AIController> ();
		if (enemyScript == null) {
			Destroy (transform.parent.gameObject);
			DestroythisEnemy ();
			Debug.Log ("hell");
		}

		if (triggeronce) 
		{
			triggeronce = false;
			Debug.Log ("LevelComplete: " + GameManager.trigerOnceComp);
		}
	}
	
	void DestroythisEnemy ()
	{
		triggeronce = true;
		if (SpawningPoints.isBossFight) {
			SpawningPoints.isBossFight = false;
			v_AIController.isWavecompleted = true;
			GameManager.trigerOnceComp = true;
			Waveincrement ();
		} else {
			Destroy (gameObject);
			LevelComplete.enemeydead = true;
			LevelComplete.Enemeycount++;
		}

	}

	void Waveincrement(){

		// A missing key reads as 0, so the first wave increment stores 1.
		int waveno = PlayerPrefs.GetInt ("WaveCount");
		waveno++;
		PlayerPrefs.SetInt ("WaveCount", waveno);
		LevelComplete.Enemeycount = 0;
	}
}
