using UnityEngine;
using System.Collections;


public class sc_button_manager_old : MonoBehaviour {


	public GameObject[] buttons;
	public GameObject menuPannello; //pannello principale del menu per non permettere le cose sotto
	public Camera cam;

	private RaycastHit hit;
	private Ray ray;

	public float altezza;
	private int n; //solo per il contatore del for

	public bool	pressed;
	private Vector3[] scaleIniziali; // la grandezza normale di ogni bottone

	void Awake () {
		scaleIniziali = new Vector3[buttons.Length];
		for (n=0; n<buttons.Length; n++)
			scaleIniziali[n] = buttons[n].transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {

		//se il mouse preme uno dei bottoni, lo segna come premuto e lo fa ingrandire
		if(Input.GetMouseButtonDown(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray.origin, ray.direction * 100, out hit)) 
			{
				for (n=0; n<buttons.Length; n++)
				{
					if(buttons[n].transform == hit.transform)
					{
						// Every entry in buttons needs an sc_button_pressed component. The script
						// on that button clears the flag after acting.
						buttons[n].GetComponent<sc_button_pressed>().pressed = true;
						StartCoroutine(Bump(buttons[n], scaleIniziali[n]));
					}
				}

				
			}
		}
	}

    //fa ingrandire il pulsante premuto
    IEnumerator Bump (GameObject o, Vector3 zcale) {

		
		o.transform.localScale = zcale*1.2f;
		
		// WaitForSeconds counts scaled time, so at Time.timeScale 0 the button stays enlarged
		// until time resumes.
		yield return new WaitForSeconds(0.2f);
		
		o.transform.localScale = zcale;
	}
}
