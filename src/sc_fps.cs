using UnityEngine;

/// <summary>
/// Shows average frames per second, updated every refresh seconds.
/// </summary>
public class sc_fps : MonoBehaviour {
	
	private float timeLast;
	public float refresh;
	private float refrescia;
	public int f;

	// Use this for initialization
	void Start () {
	
		refrescia = Time.time + refresh;
		timeLast = Time.time;
		f = 0;

	}
	
	// Update is called once per frame
	void Update () {
	
		f++;

		if(Time.time>refrescia){
			// Frames divided by elapsed time: 30 frames in 0.5 s shows 60.
			GetComponent<TextMesh>().text = "fps: "+(Mathf.Round(1/((Time.time-timeLast)/f))).ToString();
			timeLast = Time.time;
			refrescia = Time.time + refresh;
			f = 0;
		}


	}
}
