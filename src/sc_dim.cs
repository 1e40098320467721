using UnityEngine;

public class sc_dim : MonoBehaviour {

	 public float altezza;
	public float larghezza;

	// Use this for initialization
	void Start () {

			Misura();
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}

	/// <summary>
	/// Reads the renderer's world-space bounds; call again after scaling.
	/// </summary>
	public void Misura(){
	Bounds bounds = renderer.bounds;
	
	altezza = bounds.size.y;
	larghezza = bounds.size.x;
	}
}
