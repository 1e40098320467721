/*
 * Serves as a template UI state machine. State 0 caches sc_tools and the paid flag from
 * versionManager, builds the per-UI slot and parent arrays, reparents the ui entries and moves to
 * the idle state 50. PlaceUI and PlaceUITemp show a ui entry and, unless its slot is toolz.noPos,
 * move it to that slot's transform. PlaceCamera copies a preset camera's pose, field of view and
 * parent onto cameraMain. These helpers read uiPos and toolz, so state 0 must have run before they
 * are called.
 */
using UnityEngine;
using System.Collections;

public class sc_state_machine_BASE : MonoBehaviour {
	
	public int stato;
	public Transform[] ui;

	private Transform[] uiParent;
	private Transform[] uiPos;

	public Camera cameraMain;
	public Camera[] cameraPosizioni;

	public bool paid;


	private int n;

	//Versioni
	//ios
	public int platform;
	
	
	//Classi
	//Versione
	public GameObject versionManager;
	private sc_version_manager versionmS;
	
	public GameObject ztools;
	private sc_tools toolz;






	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame 
	void Update () {

		switch(stato){

						
			case 0:

			toolz = ztools.GetComponent < sc_tools> ();
			versionmS = versionManager.GetComponent<sc_version_manager>();
			paid = versionmS.paid;

			uiPos = new Transform[ui.Length];
			uiParent = new Transform[ui.Length];

			// Slot 0 is placed at toolz.center and parented under this transform.
			uiPos[0] = toolz.center;

			uiParent[0] = this.transform;
			
			for(int n = 0; n<ui.Length ; n++){
				ui[n].parent = uiParent[n];   
			}

			stato = 50;

			break;
		
		
					
		//STATO STEALTH

			case 50:


				break;


			}

	
	}


	/// <summary>
	/// Deactivator hides every ui entry; DeactivatorSingle hides only the entry at index u.
	/// </summary>
	void Deactivator(){
		n = 0;
		while(n < ui.Length){
			ui[n].gameObject.SetActive(false);
			
			n++;
		}
	}
	void DeactivatorSingle(int u){
	
			ui[u].gameObject.SetActive(false);
		
	}
	
	//Funzione semplice per piazzare le UI
	public void PlaceUI(int u){
		
		// A slot equal to noPos means the entry is shown wherever it already is.
		if(uiPos[u] == toolz.noPos){
			ui[u].gameObject.SetActive(true);
		}else{
			ui[u].gameObject.SetActive(true);
			ui[u].position = uiPos[u].position; 
			ui[u].rotation = uiPos[u].rotation;
		}
		
		
	}
	
	
	
	//Metodo  temporizzato per piazzare UI
	public IEnumerator PlaceUITemp(int u, float delayON, float delayOFF){
		
		yield return new WaitForSeconds(delayON);
		
		if(uiPos[u] == toolz.noPos){
			ui[u].gameObject.SetActive(true);
		}else{
			ui[u].gameObject.SetActive(true);
			ui[u].position = uiPos[u].position;
			ui[u].rotation = uiPos[u].rotation;
		}
		
		// A delayOFF of 0 leaves the entry shown; any other value hides it again after that many
		// seconds. As a coroutine, this method must be started with StartCoroutine.
		if(delayOFF != 0){
			
			yield return new WaitForSeconds(delayOFF);
			ui[u].gameObject.SetActive(false);
		}
	
		
	}

	public void PlaceCamera(int u){
	
					cameraMain.transform.position = cameraPosizioni[u].transform.position;
					cameraMain.transform.rotation = cameraPosizioni[u].transform.rotation;
					cameraMain.fieldOfView = cameraPosizioni[u].fieldOfView;
					// Reparenting keeps the world pose set just above, and afterwards cameraMain
					// follows the preset's parent.
					cameraMain.transform.parent = cameraPosizioni[u].transform.parent;

					toolz.TalrovikGui();
	
	}


	
}
