/*
 * Scrolls mat's main texture horizontally at speed units per second, adding up the shift in
 * offset.
 */
using UnityEngine;

public class sc_shift_offset : MonoBehaviour {
	public Material mat;
	public float  speed;
	public float offset;
	
	void Update () {
				
		offset = offset + (speed*Time.deltaTime);
		
		mat.mainTextureOffset = new Vector2(offset, 0);   
		
		
	}
}
