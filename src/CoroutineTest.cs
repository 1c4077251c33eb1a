using UnityEngine;
using System.Collections;

public class CoroutineTest : MonoBehaviour {
	
	IEnumerator WaitAndPrint () {
		
		// suspend execution for 5 seconds
		yield return new WaitForSeconds (5);
		print ("WaitAndPrint "+Time.time);
	}
	IEnumerator Start () {
		print ("Starting "+Time.time);
		/* wait for 5 seconds without blocking execution of this function EVEN
         * after the Coroutine function scope ended during this time*/
		yield return StartCoroutine ("WaitAndPrint");
		// Runs only after WaitAndPrint has finished, about five seconds after the Starting line.
		print ("Done "+Time.time);
	}
}
