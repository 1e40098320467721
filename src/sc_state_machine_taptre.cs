/*
 * Runs the menu state machine. State 0 caches sc_tools and the paid flag, parents every ui entry
 * under _GUI and maps slots 0–2 to toolz.center, noPos and upRight. State 50 hides all UI and
 * shows entries 0 and 1 as the main menu; state 100 hides all UI and shows entry 2 as the chart.
 * Each of these then drops into a state that does nothing (60 or 110), so a screen is laid out
 * only once each time it is entered. Other scripts switch screens by writing stato, as
 * sc_button_state_machine_taptre does, and state 400 only logs and moves on to 500.
 */
using UnityEngine;
using System.Collections;

public class sc_state_machine_taptre : MonoBehaviour {
	
	public int stato;
	public Transform[] ui;
	public Transform _GUI;

	private Transform[] uiParent;
	private Transform[] uiPos;

	public Camera cameraMain;
	public Camera[] cameraPosizioni;

	public bool paid;

	private int n;

	//Versioni
	//ios
	public int platform;
	public bool gameCenter;
	
	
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
		
		
			//STATO STEALTH
		case 0 :
			// State 0 needs ztools and versionManager assigned, and ui must have at least three
			// entries for the slot assignments below.
			toolz = ztools.GetComponent<sc_tools> ();
			versionmS = versionManager.GetComponent<sc_version_manager>();
			paid = versionmS.paid;

			//Creating arrays
			uiPos = new Transform[ui.Length];
			uiParent = new Transform[ui.Length];

			// Every entry shares _GUI as its parent.
			for(n = 0;n < uiParent.Length; n++){
				uiParent [n] = _GUI;
			}
			//Assegnazioni 

			uiPos[0] = toolz.center;
			uiPos[1] = toolz.noPos;
			uiPos[2] = toolz.upRight;
			
			//Parentela
			for(int a = 0; a<ui.Length ; a++){
				ui[a].parent = uiParent[a];   
			}
			
			stato = 50;
						
			break;
			
			
			
			//MENU PRINCIPALE
			case 50:
				// Hiding everything first means only the entries placed here remain visible.
				Deactivator();
				
				PlaceUI(0);
				PlaceUI(1);
		
			
			// Moving straight to 60 stops the menu from being laid out again every frame, so later
			// changes, such as an entry hidden by PlaceUITemp, persist.
			stato = 60;
			break;

		case 60:
				
				
			break;
			
			
			
			//STATO CHART
			case 100:
				
				Deactivator();
				
				PlaceUI(2);

			stato = 110;
			break;

		case 110:
			//READ ONLY nessuna azione
			break;
		
			

			
			case 400:
				Debug.Log ("stato 400");

			
			stato = 500;
				
				Debug.Log ("stato 400 fine");
				
				break;

		case 500:
				break;



			
		}
		
	}
	
	
	
	//Funzioni Ausiliarie
	
	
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
		
		// Entry 1 has the noPos slot, so it is shown but keeps its own position and rotation.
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
		
		// A delayOFF of 0 keeps the entry visible; otherwise it is hidden after delayOFF seconds,
		// counted after the delayON wait.
		if(delayOFF != 0){
			
			yield return new WaitForSeconds(delayOFF);
			ui[u].gameObject.SetActive(false);
		}
		
		
	}

	public void PlaceCamera(int u){

					cameraMain.transform.position = cameraPosizioni[u].transform.position;
					cameraMain.transform.rotation = cameraPosizioni[u].transform.rotation;
					cameraMain.fieldOfView = cameraPosizioni[u].fieldOfView;
					// Setting the parent after the pose keeps that world pose, and the camera then
					// moves with the preset's parent.
					cameraMain.transform.parent = cameraPosizioni[u].transform.parent;

					// TalrovikGui is called after each camera move.
					toolz.TalrovikGui();
	
	}

	

}
