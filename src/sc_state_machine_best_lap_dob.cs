/*
 * Runs the menu and game screens as an integer state machine that Update polls every frame. A
 * setup state (100, 200, 400 and others) hides every panel with Deactivator, shows one screen's
 * panels with PlaceUI and PlaceCamera, and moves on to a waiting state (110, 210, 410) that
 * watches Escape or the joystick buttons. State 0 must run first, because only it caches toolz,
 * versionmS and mainframeS and fills uiPos and uiParent, which the placement methods read. Other
 * code moves the machine by writing the public stato. States such as 635, 645 and 810 have no exit
 * of their own. States 1000 to 2100 start, pause, resume, restart and stop the mainframe game.
 */
using UnityEngine;
using System.Collections;

public class sc_state_machine_best_lap_dob : MonoBehaviour {

	public int stato;
	public Transform[] ui;
	public Transform _GUI; 
	private Transform[] uiParent;
	private Transform[] uiPos; 
	public Camera cameraMain;
	public Camera[] cameraPosizioni;
	public bool paid;
	private int n;
	private Coroutine uiTemp; // il PlaceUITemp in attesa: Deactivator lo ferma con la sua schermata
	public int platform;
	public GameObject comunicazioneScore;
	public GameObject mainframe;
	private sc_mainframe_best_lap_dob mainframeS;
	public bool gameCenter;
	public GameObject versionManager;
	private sc_version_manager versionmS;
	public GameObject ztools;
	private sc_tools toolz; 
	// Use this for initialization
	void Start () {
	
	
	
	}
	
	// Update is called once per frame
	void Update () {
		//PARTE A STATI
		switch (stato){
			
		case(0):// start
			// stato must start at 0 so that this runs before any other state, since these
			// references are set nowhere else.
			toolz = ztools.GetComponent<sc_tools>();
			versionmS = versionManager.GetComponent<sc_version_manager>();
			mainframeS = mainframe.GetComponent<sc_mainframe_best_lap_dob>();
			paid = versionmS.paid;
			uiPos = new Transform[ui.Length];
			uiParent = new Transform[ui.Length];
			// This loop gives every panel a default parent of _GUI and no anchor. The lines after
			// it override that for the first few panels.
			n=0;
			while(n < uiParent.Length){
				uiParent[n] = _GUI;
				uiPos[n] = toolz.noPos;
				n+=1;
			}
			// Only panels 0 to 4 get an anchor of their own. Every other uiPos keeps noPos from the
			// loop above, so PlaceUI shows those panels where they already are.
			uiPos[0] = toolz.center;
			uiPos[1] = toolz.center;
			uiPos[2] = toolz.center;
			uiPos[3] = toolz.centerUp;
			uiPos[4] = toolz.upRight;
			// Panels 0 to 2 follow the GUI camera; every other panel stays under _GUI.
			uiParent[0] = toolz.cameraGui.transform; 
			uiParent[1] = toolz.cameraGui.transform; 
			uiParent[2] = toolz.cameraGui.transform; 
			for(int i = 0; i < ui.Length; i+=1){
				ui[i].parent = uiParent[i];
			}
			// If a nickname is already confirmed, the entry screen (50/60) is skipped and the main
			// screen opens through 99.
			if(toolz.nicknameReady){
				stato = 99;
			}else{
				stato = 50;
			}
			break;
			
		case(50):
			// The flag is cleared first so that state 60 waits for a new confirmation and not the
			// earlier one.
			toolz.nicknameReady = false;
			Deactivator();
			PlaceUI(1);
			// Input panel 1 opens with the current nickname already filled in.
			ui[1].gameObject.GetComponent<sc_input_field_manager>().TextInputNow(toolz.nickname);
			stato = 60;
			break;
			
		case(60):
			// Three separate triggers end the nickname screen: confirmation, the Esc button or the
			// Escape key. All three lead to 99.
			if(toolz.nicknameReady){
				stato = 99;
			}
			if(Input.GetButton("Esc")){
				stato = 99;
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 99;
			}
			break;
			
		case(99):
			// Hiding and showing are split over two frames: 99 clears every panel, and on the next
			// Update, state 100 shows the main panel 0.
			Deactivator();
			stato = 100;
			break;
			
		case(100):
			PlaceUI(0);
			stato = 110;
			break;
			
		case(110):
			// Escape on the main screen goes to 8000, which quits the application.
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 8000;
			}
			break;
			
		case(200):
			Deactivator();
			// Each sub-screen (200, 300, 400, 600, 700, 800, 4950) shows backdrop panel 18 and
			// moves the camera to position 1.
			PlaceUI(18);
			PlaceCamera(1);
			PlaceUI(15);
			PlaceUI(11);
			PlaceUI(17);
			ui[17].gameObject.GetComponent<sc_nickname_insert>().NickNow(toolz.nickname);
			stato = 210;
			break;
			
		case(210):
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 99;
			}
			break;
			
		case(220):
			// States 220 and 230 are one-frame actions that return to 210, so the settings screen
			// stays up without being rebuilt.
			toolz.ToggleAudio();
			stato = 210;
			break;
			
		case(230):
			if(toolz.sfxOn){
				toolz.sfxOn = false;
			}else{
				toolz.sfxOn = true;
			}
			stato = 210;
			break;
			
		case(300):
			Deactivator();
			PlaceUI(18);
			PlaceCamera(1);
			PlaceUI(11);
			PlaceUI(16);
			stato = 310;
			break;
			
		case(310):
			// Unlike the other waiting states, 310 re-places panel 18 and the camera on every
			// frame.
			PlaceUI(18);
			PlaceCamera(1);
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 99;
			}
			break;
			
		case(400):
			Deactivator();
			PlaceUI(18);
			PlaceUI(5);
			PlaceUI(11);
			PlaceCamera(1);
			stato = 410;
			break;
			
		case(410):
			if(Input.GetButton("Esc")){
				stato = 99;
			}
			// Holding joystick button 1 or 3 also backs out; GetKey fires while held, not just on
			// the first press.
			if(Input.GetKey(KeyCode.JoystickButton1) || Input.GetKey(KeyCode.JoystickButton3)){
				stato = 99;
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 99;
			}
			break;
			
		case(600):
			Deactivator();
			PlaceUI(18);
			PlaceUI(21);
			ui[21].gameObject.GetComponent<sc_input_field_manager>().TextInputNow("");
			PlaceCamera(1);
			stato = 610;
			break;
			
		case(610):
			if(Input.GetButton("Esc")){
				stato = 99;
			}
			if(Input.GetKey(KeyCode.JoystickButton1) || Input.GetKey(KeyCode.JoystickButton3)){
				stato = 99;
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 99;
			}
			break;
			
		case(630):
			toolz.Spia("tipo a taj " + toolz.InfoString());
			Deactivator();
			PlaceUI(7);
			PlaceUI(24);
			// Panel 25 appears after 2 seconds and stays up because delayOFF is 0. A Deactivator
			// call before then cancels it.
			PlaceUITemp(25, 2f, 0f);
			stato = 635;
			break;
			
		case(635):
			// States 635, 645, 675 and 685 do nothing until outside code writes a new stato.
			break;
			
		case(640):
			Deactivator();
			PlaceUI(27);
			PlaceUITemp(28, 2f, 0f);
			stato = 645;
			break;
			
		case(645):
			break;
			
		case(670):
			Deactivator();
			PlaceUI(26);
			PlaceUITemp(23, 2f, 0f);
			stato = 675;
			break;
			
		case(675):
			break;
			
		case(680):
			Deactivator();
			PlaceUI(30);
			PlaceUITemp(29, 2f, 0f);
			stato = 685;
			break;
			
		case(685):
			break;
			
		case(690):
			stato = 1200;
			break;
			
		case(700):
			Deactivator();
			PlaceUI(18);
			PlaceCamera(1);
			PlaceUI(10);
			// Panel 11 shows 1.2 seconds after the chart screen opens.
			PlaceUITemp(11, 1.2f, 0f);
			toolz.ChartBoardRefresh();
			stato = 710;
			break;
			
		case(710):
			if(Input.GetButton("Esc")){
				// State 99 hides all panels anyway, so this call only makes the hide happen one
				// frame sooner on the Esc button path.
				Deactivator();
				stato = 99;
			}
			if(Input.GetKey(KeyCode.JoystickButton1) || Input.GetKey(KeyCode.JoystickButton3)){
				stato = 99;
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 99;
			}
			break;
			
		case(800):
			Deactivator();
			PlaceUI(18);
			PlaceCamera(1);
			stato = 810;
			break;
			
		case(810):
			break;
			
		case(1000):
			Deactivator();
			PlaceUI(2);
			PlaceUI(3);
			PlaceUI(4);
			// The mainframe component is enabled before GameStart(true) is called on it.
			mainframeS.enabled = true;
			mainframeS.GameStart(true);
			stato = 1100;
			break;
			
		case(1100):
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 2000;
			}
			break;
			
		case(1200):
			Deactivator();
			// Resuming restores game camera 0 and the in-game panels, then calls PauseExit and
			// returns to play loop 1100.
			PlaceCamera(0);
			PlaceUI(2);
			PlaceUI(3);
			PlaceUI(4);
			PlaceUI(6);
			PlaceUI(19);
			mainframeS.PauseExit();
			stato = 1100;
			break;
			
		case(1400):
			Deactivator();
			PlaceCamera(0);
			PlaceUI(1);
			PlaceUI(2);
			PlaceUI(3);
			PlaceUI(4);
			PlaceUI(6);
			PlaceUI(19);
			// A restart stops the game and starts it again in the same frame, and also shows panel
			// 1.
			mainframeS.GameStop();
			mainframeS.GameStart(true);
			stato = 1100;
			break;
			
		case(1600):
			Deactivator();
			mainframeS.GameStop();
			stato = 99;
			break;
			
		case(2000):
			Deactivator();
			// The game is paused before pause panel 20 appears; state 2100 resumes through 1200 on
			// any back input.
			mainframeS.Pause();
			PlaceUI(20);
			stato = 2100;
			break;
			
		case(2100):
			if(Input.GetButton("Esc")){
				stato = 1200;
			}
			if(Input.GetKey(KeyCode.JoystickButton1) || Input.GetKey(KeyCode.JoystickButton3)){
				stato = 1200;
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 1200;
			}
			break;
			
		case(4950):
			Deactivator();
			PlaceUI(7);
			PlaceCamera(1);
			PlaceUI(18);
			stato = 4960;
			break;
			
		case(4960):
			break;
			
		case(5000):
			// Both camReady and isInTopTen must be true for the "with photo" branch 5400;
			// otherwise 5200 runs.
			if(toolz.camReady & toolz.isInTopTen){
				stato = 5400;
			}else{
				stato = 5200;
			}
			break;
			
		case(5200):
			PlaceUI(8);
			PlaceUITemp(12, 1f, 0f);
			// This writes panel 13's label but does not make panel 13 active.
			ui[13].gameObject.GetComponent<tk2dTextMesh>().text = "senza foto";
			stato = 5210;
			break;
			
		case(5210):
			if(Input.GetKeyDown(KeyCode.Escape)){
				// Both result screens, 5210 and 5410, lead to chart screen 700.
				stato = 700;
			}
			break;
			
		case(5400):
			PlaceUI(8);
			PlaceUITemp(12, 1f, 0f);
			ui[13].gameObject.GetComponent<tk2dTextMesh>().text = "CON foto";
			stato = 5410;
			break;
			
		case(5410):
			if(Input.GetButton("Esc")){
				stato = 700;
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				stato = 700;
			}
			break;
			
		case(8000):
			Application.Quit();
			break;
		}
		
	}
	
	
	//PARTE B FUNZIONI
	private void Deactivator(){
		// The pending delayed panel is stopped first, so it cannot pop up over the next screen.
		if(uiTemp != null) StopCoroutine(uiTemp);
		n=0;
		while (n < ui.Length){
			ui[n].gameObject.SetActive(false);
			n+=1;
		}
	}
	public void DeactivatorSingle(int u){ //come deactivator ma per ununico ui
			ui[u].gameObject.SetActive(false);
	}
	
	public void PlaceUI(int u){
		// noPos marks an unanchored panel: every panel is activated, but only anchored ones get
		// the anchor's world position and rotation.
		if(uiPos[u] == toolz.noPos){
			ui[u].gameObject.SetActive(true);
		}else{
			ui[u].gameObject.SetActive(true);
			ui[u].position = uiPos[u].position;
			ui[u].rotation = uiPos[u].rotation;
		}
	}
	
	public void PlaceUITemp(int iu, float idelayON, float idelayOFF){
		// uiTemp keeps only the most recent coroutine, and that is the one Deactivator can stop.
		uiTemp = StartCoroutine(IPlaceUITemp(iu, idelayON, idelayOFF));
	}
	
	/// <summary>
	/// Waits delayON, then shows the panel. If delayOFF is nonzero it hides the panel again after
	/// that many seconds. A Deactivator call in between cancels the pending show.
	/// </summary>
	public IEnumerator IPlaceUITemp(int u, float delayON, float delayOFF){
		yield return new WaitForSeconds(delayON);
		if(uiPos[u] == toolz.noPos){
			ui[u].gameObject.SetActive(true);
		}else{
			ui[u].gameObject.SetActive(true);
			ui[u].position = uiPos[u].position;
			ui[u].rotation = uiPos[u].rotation;
		}
		// A delayOFF of 0 leaves the panel shown.
		if(delayOFF != 0){
			yield return new WaitForSeconds(delayOFF);
			ui[u].gameObject.SetActive(false);
		}
	}
	
	public void PlaceCamera(int u){
		// The camera takes the anchor camera's parent, world pose and field of view, then
		// toolz.TalrovikGui is called once it has moved.
		cameraMain.transform.parent = cameraPosizioni[u].transform.parent;
		cameraMain.transform.position = cameraPosizioni[u].transform.position;
		cameraMain.transform.rotation = cameraPosizioni[u].transform.rotation;
		cameraMain.fieldOfView = cameraPosizioni[u].fieldOfView;
		toolz.TalrovikGui();
	}
	
	private void ButtonClick(int newStato){
		stato = newStato;
	}
}
