/*
 * Keeps this object over a tracked world point. Each frame it projects pinNickname through the
 * main camera to screen pixels, divides by the screen size to get a 0–1 fraction, and maps that
 * fraction onto the rectangle from toolz.downLeft to toolz.upRight.
 */
using UnityEngine;

public class sc_world_to_celegui : MonoBehaviour {

	public Camera cameraM;
	public Transform pinNickname;
	public Vector3 taraturaRatio;
	public Vector3 taraturaOffset;
	public Vector3 simulazione;
	
	public Vector3 vicgrezzo;
	public Vector3 vic;
	public GameObject ztools;
	private sc_tools toolz;
	private Vector3 origine;
	private float deltaX;
	private float deltaY;
	
	// Use this for initialization
	void Start () {
		cameraM = GameObject.Find("Main Camera").camera;
		ztools = GameObject.Find("ztools");
		toolz = ztools.GetComponent<sc_tools>();
		
		origine = toolz.downLeft.position;
		// The rectangle is measured once here, so later moves of the corner anchors are not picked
		// up.
		deltaX = toolz.upRight.position.x - origine.x;
		deltaY = toolz.upRight.position.y - origine.y;
	}
	
	// Update is called once per frame
	void Update () {
	
		vicgrezzo = cameraM.WorldToScreenPoint(pinNickname.transform.position);
		vic = new Vector3(vicgrezzo.x/Screen.width, vicgrezzo.y/Screen.height, vicgrezzo.z);
		// For example, pixel x 960 on a 1920-wide screen gives 0.5, which lands halfway across the
		// rectangle. The depth always comes from origine.z.
		transform.position = new Vector3(vic.x*deltaX + origine.x, vic.y*deltaY + origine.y, origine.z);
	
	}
}
