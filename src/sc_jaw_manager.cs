/*
 * Runs a repeating fire cycle. When no timer is active, LateUpdate starts Timer, which hides fire
 * for 2–6 s and then shows it for 2–4 s while acceso holds the jaws at 30° on X. SpitFire asks the
 * next LateUpdate to open the jaws and show the fire once.
 */
using UnityEngine;
using System.Collections;

public class sc_jaw_manager : MonoBehaviour {
	public GameObject fire;
	public Transform jaws;

	private bool acceso;
	private bool firez;

	public bool timerAttivo;
	private float timeoutTalrovik;


	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The angle is set in LateUpdate so it applies after any animation has posed the jaws that
	/// frame.
	/// </summary>
	void  LateUpdate(){
	
		if (acceso){

		jaws.localEulerAngles = new Vector3(30,0,0);

		}

		if(timerAttivo == false){
			StartCoroutine(Timer(Random.Range(2.0f, 6.0f), 2.0f + Random.Range(0.0f, 2.0f)));
		}else{
			// timeoutTalrovik is set to the full cycle plus 1 s, so timerAttivo is freed even if
			// the coroutine stops before it reaches its end.
			if(Time.time > timeoutTalrovik){
				timerAttivo = false;
			}
		}



		if (firez){
			
			jaws.localEulerAngles = new Vector3(30,0,0);
			
			fire.SetActive(true);
			
		
			firez = false;
		}

	
	}
	

	IEnumerator Timer(float sec, float fiamma){ 

		timeoutTalrovik = Time.time + sec + fiamma + 1;

		timerAttivo = true;
		acceso = false;
			fire.SetActive(false);
		yield return new WaitForSeconds (sec);
		acceso = true;
		fire.SetActive(true);	
		
		yield return new WaitForSeconds(fiamma);
		acceso = false;
		fire.SetActive(false);
		timerAttivo = false;
	
	
	}


	public void SpitFire(){
	firez = true;



	}
}
