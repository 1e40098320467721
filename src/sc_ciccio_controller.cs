/*
 * Drives an animation sequence on this object. On the first frame it plays "scatto", and once that
 * clip passes 1.5 s it spawns flash at quiIstanziaFlash and sets the sc_state_machine to 2500,
 * only once. Setting skipB from outside plays "no_piace"; when that clip ends, "scatto_short"
 * plays and a second flash and the same state change follow.
 */
using UnityEngine;

public class sc_ciccio_controller : MonoBehaviour {

	public GameObject flash;
	public Transform quiIstanziaFlash;
	public GameObject stateMachine;

	public bool animazPartita;
	public bool skipA;
	public bool skipB;
	public bool skipC;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!animazPartita){
			GetComponent<Animation>().Rewind();
			GetComponent<Animation>().Play("scatto");
			animazPartita = true;
		}
		

		if((skipA == false) && (GetComponent<Animation>()["scatto"].time > 1.5f)){
			Instantiate(flash, quiIstanziaFlash.position, Quaternion.identity);
			stateMachine.GetComponent<sc_state_machine>().stato = 2500;
			skipA = true;
		}
		
		// skipC is checked before skipB in the same frame, so the follow-up waits at least one
		// frame after "no_piace" starts, which lets IsPlaying report the clip.
		if (skipC){
			if (!GetComponent<Animation>().IsPlaying("no_piace")){
				GetComponent<Animation>().Play("scatto_short");
				skipC = false;
				Instantiate(flash, quiIstanziaFlash.position, Quaternion.identity);
				stateMachine.GetComponent<sc_state_machine>().stato = 2500;
				
			}
		}
		
		if (skipB){
			GetComponent<Animation>().Play("no_piace");
			skipC = true;
			skipB = false;
		}	
	}

}
