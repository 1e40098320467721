/*
 * Runs the menu and game flow as a state machine driven from Update. Each frame the integer stato
 * picks a case. Most screens use two states: an entry state that hides every UI element with
 * Deactivator, shows the ones it needs through PlaceUI and sets the camera with PlaceCamera, then
 * a waiting state that polls Escape or flags on the sc_tools component. State 0 must run first,
 * because it fetches the component references and builds the uiPos and uiParent tables that
 * PlaceUI reads. Several states, such as 200, 1000 and 4950, are never set inside the switch and
 * are reached only when stato is written from outside it, through the public field or ButtonClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class sc_state_machine_taptrebis : MonoBehaviour {
	
	/// <summary>
	/// Current state; it starts at 0 so the first frame runs initialisation. A value that matches
	/// no case does nothing that frame.
	/// </summary>
	public int stato=0;
	public Transform[] ui;
	public Transform _GUI;
	/// <summary>
	/// Per-index tables parallel to ui, filled in state 0: the parent each element gets and the
	/// anchor PlaceUI snaps it to.
	/// </summary>
	Transform[] uiParent;
	Transform[] uiPos;
	
	public Camera cameraMain;
	public Camera[] cameraPosizioni;
	
	public bool paid;

	/// <summary>
	/// Loop counter shared by state 0 and Deactivator.
	/// </summary>
	int n;
	public int platform;
	
	public GameObject comunicazioneScore;
	
	public GameObject mainframe;
	sc_core_taptre mainframeS;
	
	public bool gameCenter;

	public GameObject versionManager;
	sc_version_manager versionmS;
	
	public GameObject ztools;
	sc_tools toolz;
	
	Vector3 camStartPoint;
	Quaternion camStartRotation;
	float camStartFov;
	
	Vector3 camEndPoint;
	Quaternion camEndRotation;
	bool cameraMuovendo;
	float camEndFov;
	float camSpeedMove;
	/// <summary>
	/// Progress of the camera blend, from 0 to 1. It grows by deltaTime times camSpeedMove, so a
	/// speed of 0.5 finishes the blend in about 2 seconds.
	/// </summary>
	public float camAvanzamento;
	
	
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (stato){
			
			
			
			
			#region inizializzo
		//inizilizzo	
		case 0:
			toolz=ztools.GetComponent<sc_tools>();
			versionmS=versionManager.GetComponent<sc_version_manager>();
			mainframeS=mainframe.GetComponent<sc_core_taptre>();
			
			// Read once here; later changes on the version manager are not picked up.
			paid=versionmS.paid;
		
		// Both arrays match ui in length. Only entries 0 to 2 get an anchor of their own and the GUI
		// camera as parent; the rest keep noPos (PlaceUI shows them in place) and the _GUI parent.
		// The states below index ui up to 21.
		uiPos=new Transform[ui.Length];
		uiParent=new Transform[ui.Length];
	
		n=0;
		while (n<uiParent.Length){	
			uiParent[n]=_GUI;
			uiPos[n]=toolz.noPos;
			n++;
		}
			
		uiPos[0]=toolz.center;
		
		uiPos[1]=toolz.center;
		
		uiPos[2]=toolz.centerUp;
		
		uiParent[0]=toolz.cameraGui.transform;
		uiParent[1]=toolz.cameraGui.transform;
		uiParent[2]=toolz.cameraGui.transform;
		
		
		
		//incastro nelle posizioni di destinazione		
		for (int k=0;k<ui.Length;k++){
			// Reparents every element before any state shows it, so anchors and parents are in
			// place for PlaceUI.
			ui[k].parent=uiParent[k];
			
			
		}
			
			
	
		
		
		
		
		
		//DEBUG
		stato=100;
		
		
			
			
	
			// The first real screen depends on the nickname: 99 goes straight to the menu when one
			// is ready, and 50 opens nickname entry otherwise.
			if (toolz.nicknameReady){
					stato=99;
				}
				else{
					stato=50;
				}
			
			break;	
			#endregion
			
			
			
			//////////////////////////////////////
			
			
			
			#region set nickname dopo installazione
			//setta nickname dopo installazione
		case 50:
				
				// Cleared so that state 60 waits for the flag to be set true again by the nickname
				// entry.
				toolz.nicknameReady=false;
				
				
				
				Deactivator();
				PlaceUI (1);
				PlaceUI (4);
				
				stato=60;
				break;	
				
			case 60:
				
				//controllo se 1 è ok e vado avanti
				if (toolz.nicknameReady){
					stato=99;
				}
				
				//uscita
				if (Input.GetKeyDown (KeyCode.Escape) ){
					
					
					// State 8000 quits the application on the next frame.
					stato=8000;
				}
				
				break;	
			#endregion
			
			//////////////////////////////////////
			
			
			#region secondary entrance 
		case 99:
			// The menu takes two frames: 99 hides everything, then 100 shows ui[0].
			Deactivator ();
			
			stato=100;
			break;	
			
			
			
		case 100:
			PlaceUI (0);		//menu
			
			
			stato=110;
			break;	
			
			
		case 110:
			if (Input.GetKeyDown (KeyCode.Escape) ){
					
					
					stato=8000;
				
				};
			break;	
			#endregion
			
			
			
			//////////////////////////////////////
					
					
			#region player button
		//player button
		case 200:
			
			Deactivator ();
			
			PlaceUI (18);
			PlaceCamera( 1 );
			PlaceUI (15);
			PlaceUI (11);
			PlaceUI (17);
			
			//aggiornamento camp nickname
			ui[17].gameObject.GetComponent<sc_nickname_insert>().NickNow (toolz.nickname);
			
			
			stato=210;
				break;
			
			
		case 210:
			if (Input.GetKeyDown (KeyCode.Escape) ){
				
					
					stato=99;
				
			};
			break;	
			
			
			
			// States 220 and 230 flip a setting and go back to 210, not 200, so the open panels
			// are not rebuilt.
			case 220:
			//audio toggle
			toolz.ToggleAudio();
			
			stato=210;
			break;	
			
			
			case 230:
			//sfx toggle
			if (toolz.sfxOn){
				toolz.sfxOn=false;
			}
			else {
				toolz.sfxOn=true;
			}
			stato=210;
			break;
			
			#endregion
			
			//////////////////////////////////////
			
			
			
			#region instructions
		//istruzioni
		case 300:
			Deactivator ();
			PlaceUI (18);
			PlaceCamera( 1 );
			PlaceUI (11);
			PlaceUI (16);
			stato=310;
			break;	
			
			
			
		case 310:
			// Unlike the other waiting states, 310 snaps ui[18] and the camera again every frame.
			PlaceUI (18);
			PlaceCamera( 1 );
			
			 if (Input.GetKeyDown (KeyCode.Escape) ){
				stato=99;
				
			};
			break;	
			#endregion
			
			//////////////////////////////////////
			
			
			#region about
		//about
		case 400:
			Deactivator ();
			PlaceUI (18);
			PlaceUI (5);
			PlaceCamera( 1 );
		
			
			stato=410;
			break;	
			
			
			
		case 410:
			 if (Input.GetKeyDown (KeyCode.Escape) ){
				stato=99;
				
			};
			break;	
			#endregion
			
			//////////////////////////////////////
				
			
			#region unayudita
			//una ayudita
		case 600:

			Deactivator ();
			PlaceUI (18);
			PlaceUI (21);
			PlaceCamera( 1 );
		
			
			stato=610;
			break;	
			
			
			
		case 610:
			 if (Input.GetKeyDown (KeyCode.Escape) ){
				stato=99;
				
			};
			break;	
			#endregion	
				
				
			//////////////////////////////////////
			
			
		#region charts
		//charts
		
		case 700:
			
			Deactivator ();
			PlaceUI (18);
			PlaceCamera( 1 );
			PlaceUI (10);
			PlaceUI (11);
			
			toolz.ChartBoardRefresh();

			
			
			stato=710;
			break;	
			
			
		case 710:
			 if (Input.GetKeyDown (KeyCode.Escape) ){
				stato=99;
				
			};
			break;	
			#endregion
			
			//////////////////////////////////////
			
			
			
			#region partita entrance
		//gestione partita
		case 800:
			Deactivator ();
			PlaceUI (18);
			PlaceCamera( 1 );
			
			stato=810;
			break;	
			
			
			
		case 810:
			
			break;	
			#endregion
			
			//////////////////////////////////////
			
			
			#region game start
		//inizio gioco
		case 1000:
			Deactivator ();
			// The core component is enabled before GameStart, so the game starts with it active.
			mainframeS.enabled=true;
			mainframeS.GameStart();
			stato=1100;
			break;	
			
		
		case 1100:
			 // Escape during play goes to 2000, the pause screen.
			 if (Input.GetKeyDown (KeyCode.Escape) ){
				stato=2000;
				
			}
			break;	
			#endregion	
			
			//////////////////////////////////////
			
			#region restart
		//restart
		
		case 1200:
			Deactivator ();
			PlaceCamera( 0 );
			PlaceUI (1);
			PlaceUI (2);
			PlaceUI (3);
			PlaceUI (4);
			PlaceUI (5);
			PlaceUI (6);
			PlaceUI (19);
			// Leaves pause and goes back to 1100, the in-game waiting state, without restarting.
			mainframeS.PauseExit();
			
			
			stato=1100;
			break;	
			
			
			#endregion
			
			//////////////////////////////////////
			
			#region restart
			
		case 1400:
			Deactivator ();
			
			PlaceCamera( 0 );
			PlaceUI (1);
			PlaceUI (2);
			PlaceUI (3);
			PlaceUI (4);
			PlaceUI (5);
			PlaceUI (6);
			PlaceUI (19);
			
			// A restart is a stop followed by a fresh start, with the same HUD elements as state
			// 1200.
			mainframeS.GameStop();
			mainframeS.GameStart();
			
			stato=1100;
			break;	
			
			//////////////////////////////////////
			
		//quit
		case 1600:
			Deactivator ();
			
			// Stops the game and returns to the menu through 99.
			mainframeS.GameStop();
			
			stato=99;
			break;	
			
			#endregion
			
			//////////////////////////////////////
			
			
			#region pause
		//pausa
		
		case 2000:
			Deactivator ();
			
			mainframeS.Pause();
			PlaceUI (20);			//pause
			
			
			stato=2100;
			break;	
			
			
		case 2100:
			 if (Input.GetKeyDown (KeyCode.Escape) ){
				// Escape in pause re-enters 2000, which hides everything, calls Pause again and
				// shows the pause panel again.
				stato=2000;
				
			};
			break;	
			
			#endregion
			
			//////////////////////////////////////
			
			#region game over and game cente save
			
		//post partita
		case 4950:
			Deactivator ();
			PlaceUI (7);	//game over
			PlaceCamera( 1 );
			PlaceUI (18);
		
			
			// The score is read from the core component at game over and shown as nickname plus "
			// Score : " plus points.
			comunicazioneScore.GetComponent<TextMesh>().text=toolz.nickname+" Score : "+mainframeS.punti;
			
			//invio del nuovo punteggio se player in top ten
			toolz.ScoreInChart(mainframeS.punti);
			
			stato=4960;
			break;	
		// Waiting state with no exit of its own; it stays here until stato is written from
		// outside.
		case 4960:
				
				
			
			break;
			
		
		case 5000:
			
		Debug.Log ("popoooooooooooo");
		
		//scatto se credenziali ok e se punteggio in top ten
		if (toolz.camReady&toolz.isInTopTen){
			stato=5400;
			
			//attivo scatto deferred
			toolz.WebcamSnapshotChart();			
			
		}
		else {
			stato=5200;
		}
			
			
		
		break;
		
		
		case 5200:
			//win
			PlaceUI (8);
			//score
			PlaceUI (12);
			ui[13].gameObject.GetComponent<tk2dTextMesh>().text="senza foto";
			stato=5210;
			
			break;
		
		
		case 5210:

			if (Input.GetKeyDown (KeyCode.Escape) ){
				
				// Escape from either result screen opens the charts at 700, which refreshes the
				// board.
				stato=700;
			};
			
			break;
			
		
		
		case 5400:
			//win
			PlaceUI (8);
			//score
			PlaceUI (12);
		ui[13].gameObject.GetComponent<tk2dTextMesh>().text="CON foto";
			stato=5410;
			
			break;
		
		
		case 5410:

			if (Input.GetKeyDown (KeyCode.Escape)  ){
				
				

				stato=700;
			};
			
			break;
			#endregion
			
			//////////////////////////////////////
	
			#region uscita
		//uscita
		
		case 8000:
			Application.Quit();
			break;
			#endregion	
	}
	
	// The camera blend runs after the switch in every state, so a move started by
	// PlaceCameraMuovendo continues across state changes.
	if (cameraMuovendo){
			Debug.Log ("incrementa");
			camAvanzamento=camAvanzamento+Time.deltaTime*camSpeedMove;
			// Clamping to 1 ends the blend, and the last CameraMove call puts the camera exactly
			// on the target values.
			if(camAvanzamento>1f){
				camAvanzamento=1;
				cameraMuovendo=false;
			}
			
			CameraMove(camAvanzamento);
			
			
		}
}
	
	
	/// <summary>
	/// Hides every element of ui; entry states call it first and then show only what they need.
	/// </summary>
	void Deactivator () {
		//disattivo tutte le gui
		n=0;
		while (n<ui.Length){
			ui[n].gameObject.SetActive (false);	
			n++;
		}	
		
		
	}
	public void DeactivatorSingle (int u) {
		//disattivo una gui
		
			ui[u].gameObject.SetActive (false);		
		}	

	
	
	
	/// <summary>
	/// Entries whose anchor is noPos are only activated and stay where they are. Other entries are
	/// also moved to their anchor's world position and rotation; for example, index 2 goes to
	/// centerUp. It needs state 0 to have run.
	/// </summary>
	public void PlaceUI (int u) {
		//trovo la posizione corrente di u	
			
			
			//se no pos attivo comunque
			if (uiPos[u]==toolz.noPos){
				ui[u].gameObject.SetActive (true);
				}
			
			//se no center attivo comunque e incastro
			else {
				ui[u].gameObject.SetActive (true);
				ui[u].position=uiPos[u].position;
				ui[u].rotation=uiPos[u].rotation;
				}
			
			
			
			}
			
	
	/// <summary>
	/// A coroutine, so it only runs when started with StartCoroutine. It waits delayON seconds,
	/// then shows u as PlaceUI does. When delayOFF is not 0, it hides u again after delayOFF more
	/// seconds; when it is 0, u stays shown.
	/// </summary>
	public IEnumerator PlaceUITemp (int u, float delayON, float delayOFF) {
		//trovo la posizione corrente di u		
			//delayON
			yield return new WaitForSeconds(delayON);
			
			//se no pos attivo comunque
			if (uiPos[u]==toolz.noPos){
				ui[u].gameObject.SetActive (true);
				}
			
			//se no center attivo comunque e incastro
			else {
				ui[u].gameObject.SetActive (true);
				ui[u].position=uiPos[u].position;
				ui[u].rotation=uiPos[u].rotation;
				}
			
			//delayOFF
			if (delayOFF!=0){
			
			yield return new WaitForSeconds(delayOFF);
			
			//spegni
			ui[u].gameObject.SetActive (false);
			}
			}	
	
	/////////////////////
	
	public void PlaceCamera (int u) {
		
			// An instant cut: the camera takes the target's parent, world position, world rotation
			// and field of view.
			cameraMain.transform.parent=cameraPosizioni[u].transform.parent;
			cameraMain.transform.position=cameraPosizioni[u].transform.position;
			cameraMain.transform.rotation=cameraPosizioni[u].transform.rotation;
			cameraMain.fieldOfView=cameraPosizioni[u].fieldOfView;
		}
		
		
		/// <summary>
		/// Starts a blend in local coordinates from the camera's current pose to the target's local
		/// pose and field of view. The camera's parent is not changed, and the move runs from
		/// Update.
		/// </summary>
		public void PlaceCameraMuovendo (int u, float speed) {
		
		Debug.Log ("move cam ZZZZZZZZZ");
			
			camStartPoint=cameraMain.transform.localPosition;
			camStartRotation=cameraMain.transform.localRotation;
			camStartFov=cameraMain.fieldOfView;
			
			
			camEndPoint=cameraPosizioni[u].transform.localPosition;
			camEndRotation=cameraPosizioni[u].transform.localRotation;
			camEndFov=cameraPosizioni[u].fieldOfView;
			
			
			
			camSpeedMove=speed;
			
			cameraMuovendo=true;
			camAvanzamento=0;
			
			
		}
		
		
		void	CameraMove (float avanzamento) {
			
			// Linear interpolation by avanzamento: 0 gives the start values, 0.5 halfway, and 1
			// the end values.
			cameraMain.transform.localPosition=Vector3.Lerp (camStartPoint,camEndPoint, avanzamento);
			
			cameraMain.transform.localRotation=Quaternion.Lerp (camStartRotation,camEndRotation, avanzamento);
			
			
			cameraMain.fieldOfView=Mathf.Lerp (camStartFov,camEndFov, avanzamento);
			
			
		}
		
		////////////////////
		
	void ButtonClick ( int newStato) {
				// Sets the next state; the switch acts on it in the next Update.
				stato=newStato;
				
			}	
}
