using UnityEngine;

public class sc_visible_or_not : MonoBehaviour {

	public bool isVisible;
	
	// Update is called once per frame
	void Update () {
	
		// Unity's renderer.isVisible is true if any camera, including the scene view, would draw
		// this renderer.
		if(renderer.isVisible){
			isVisible = true;
		}else{
			isVisible = false;
		}
		
	}
}
