using UnityEngine;

public class CameraRenderCheck : MonoBehaviour {
	
	
	/// <summary>
	/// Set by any camera, including the Scene view camera in the editor.
	/// </summary>
	public bool isVisible = false;
	
	//called when an object turns visible
	void OnBecameVisible() {
		isVisible = true;
	}
	//called when an object turns non visible
	void OnBecameInvisible() {
		isVisible = false;
	}
}
