using UnityEngine;
using System.Collections;

/// <summary>
/// SC_STATE_MACHINE_BEST_LAP  è la macchina a stati del gioco
///  E' il manager della parte di gui/ display
/// </summary>
public class sc_state_machine_best_lap : MonoBehaviour
{
    public int stato;
    public Transform [] ui;
    private Transform[] uiPos;
    private Transform[] uiParent;	
    public Camera cameraMain;
    public GameObject pinVedo;
    public Camera[] cameraPosizioni;
    private int n;
    private bool gameCenter;
    public bool decimalOn;
    private Vector3 playerInitialPosition;
    private bool flip;
    // inapp store
    public bool paid;
    public string raltefenStoreLink;
    public string redirectLink;
    public int platform;  // 1 android
    // xprolify
    private bool flipFlop;
	public GameObject mainframe;
	private sc_mainframe_best_lap_dob mainframeS;
	public GameObject ztools;
	private sc_tools toolz;
	
	private bool timerTalrovikFinito;

    // Use this for initialization
    void Awake()
	{		
		// Hides all UI before uiPos exists, so the first screen starts blank.
		Deactivator();
		uiPos = new Transform[ui.Length];
        uiParent = new Transform[ui.Length];
		
		toolz = ztools.GetComponent<sc_tools>();
		mainframeS = mainframe.GetComponent<sc_mainframe_best_lap_dob>();
		toolz.CallFBInit();
		
        stato = 0;
    }

    void Update()
    {
		switch (stato) 
		{  
			case 0:					// F A C E B O O K     <<<<<<<<<<<<<<<<<<<<<<<<<<<<				
				// Slot layout: 0 main, 2 totem, 3 totem text, 4 lights, 5 nickname box, 6 loader
				// without a placement.
				uiPos[0] = toolz.center;		// sono nulli e attivo tutto
				uiPos[1] = toolz.center;
				uiPos[2] = toolz.downRight;		
				uiPos[3] = toolz.upRight;
				uiPos[4] = toolz.centerUp;				
				uiPos[5] = toolz.center;		// niknamebox
				uiPos[6] = toolz.noPos;	// loader		
				Deactivator();
				stato = 50;   
				break;
			
			
			// check se nickname  dentro FACEBOOK
			case 50:							
				if(!toolz.nicknameReady)
				{
					Deactivator();
					PlaceUI(5);	
					stato = 60;
				}
				else
				{
					stato = 70;
				}
				break;
			
			case 60:
				// Set from outside once the nickname box is done.
				if (toolz.nicknameReady)  // coming from gestione nickname in quelle empty
				{						
					stato = 70;
				}
				break;
			
			
			// check gestione nick case 60 case 80 senza scrivere nulla va a 80 vuoto (schermo black con loader)
			case 70:							
				Deactivator();
				PlaceUI(0);		 		
				stato = 80;
				break;
			
			// Waits here until something outside sets the next state.
			case 80:							
			break;
			
			
			case 90:		// NON SERVE HO agganciato questo stato al msg sul pin
				toolz.nicknameReady = false;				
				stato = 50;
				break;
			// case facebook
			case 95:
				toolz.CallFBLogin();
				stato = 50;
				break;
			
			case 100: // DA 29 
				
				// verifica facebook
				if(toolz.FacebookLogged)
				{
					Deactivator();
					PlaceUI(2);                            // attivo TOTEM				
					PlaceUI(3);                            // attivo TOTEM TEXT				
					PlaceUI(4);                            // attivo semaforo				
					PlaceUI(6);                            // attivo TOTEM clicca PIN				
					Debug.Log("^^^^^^^^^^^^^^  vai di gamestart");
					mainframeS.GameStart(false); // gioco sul server della madonna       
					StartCoroutine(StringiCamera());
					stato = 110;
				}
				else
				{
					// Login is attempted once; after 4 seconds the game starts online even without
					// it.
					if(!flip)
					{
						toolz.CallFBLogin();
						StartCoroutine(TimerTalrovik(4));
						flip = true;
					}
					if (timerTalrovikFinito)
					{
						// Both cleared, so a later pass through this state tries the login again and
						// waits its own 4 seconds.
						timerTalrovikFinito = false;
						flip = false;
						Deactivator();						
						PlaceUI(2);                            // attivo TOTEM				
						PlaceUI(3);                            // attivo TOTEM TEXT				
						PlaceUI(4);                            // attivo semaforo
						PlaceUI(6);                            // attivo TOTEM clicca PIN
						Debug.Log("^^^^^^^^^^^^^^  vai di gamestart ma non login");
						mainframeS.GameStart(false); // gioco sul server della madonna       
						StartCoroutine(StringiCamera());
						stato = 110;
					}
				}
				break;
			
			case 105:				// P L A Y     O F F L I N E
				Deactivator();
				PlaceUI(2);                            // attivo TOTEM				
				PlaceUI(3);                            // attivo TOTEM TEXT				
				PlaceUI(4);                            // attivo semaforo				
				PlaceUI(6);                            // attivo TOTEM clicca PIN
				StartCoroutine(StringiCamera());
				mainframeS.GameStart(true); // gioco OFFLINE
				stato = 110;	
				break;
			
			case 110:
				
				break;
			// CAMERE LE PARTI DI GIOCO SONO FATTE.. PER IL RESTO ...
			case 501: PlaceCamera(4);	break;
			case 502: PlaceCamera(2);	break;
			case 503: PlaceCamera(3);	break;
		}		
	}
	
	// Deactivator disattiva tutti i gameobject che ci sono nell'array ui
	// ovvero tutte le parti di interfaccia....
	public void Deactivator ()
	{
		for (int n = 0; n < ui.Length; n++)
		{
			ui[n].gameObject.SetActive(false);
		}
	}
    public void DeactivatorSingle(int u)
    {
        ui[u].gameObject.SetActive(false); 
    }	
	// la funzione PlaceUI u-esimo serve a settare la posizione e la rotazione
	// del gameobject u-esimo
	// se però il check messo è che tutta la posizione è nulla si limita a fare
	// la setactive true
	public void PlaceUI(int u)
	{
		
		// noPos marks a UI part that is shown in place without moving.
		if (uiPos[u]==toolz.noPos)
		{
			ui[u].gameObject.SetActive(true); 
		}
		else
		{
			ui[u].gameObject.SetActive(true); 
			ui[u].position = uiPos[u].position;
			ui[u].rotation = uiPos[u].rotation;
		}
	}
	
	public IEnumerator PlaceUITemp(int u, float delayON, float delayOFF)
	{
		yield return new WaitForSeconds(delayON);
		if (uiPos[u]==toolz.noPos)
		{
			ui[u].gameObject.SetActive(true); 
		}
		else
		{
			ui[u].gameObject.SetActive(true); 
			ui[u].position = uiPos[u].position;
			ui[u].rotation = uiPos[u].rotation;
		}
		// Zero delayOFF leaves the part shown.
		if(delayOFF != 0)
		{
			yield return new WaitForSeconds(delayOFF);
			ui[u].gameObject.SetActive(false);
		}
	}
	
	
	void FixedUpdate()
	{
	}
	
	private void Reset()
	{

	}
	
	public void PlaceCamera(int u)
	{
		cameraMain.transform.position = cameraPosizioni[u].transform.position;
		cameraMain.transform.rotation = cameraPosizioni[u].transform.rotation;
		cameraMain.fieldOfView = cameraPosizioni[u].fieldOfView;
		cameraMain.transform.parent = cameraPosizioni[u].transform.parent;
		// Camera parent is copied too, so the camera follows that position's rig.
		toolz.TalrovikGui();  // camera ortografica e altre cazzateelle
	}
	
	IEnumerator StringiCamera()
	{
		// Starts narrow and widens 0.1 degrees per frame until the pin is visible; if it never is,
		// this never ends.
		cameraMain.fieldOfView = 16;
        Debug.Log("in stringi");
        Debug.Log("visible "+pinVedo.GetComponent<sc_visible_or_not>().isVisible.ToString());
        while(!pinVedo.GetComponent<sc_visible_or_not>().isVisible)
        {
            Debug.Log("in stringiendo");
            yield return new WaitForEndOfFrame();
            cameraMain.fieldOfView = cameraMain.fieldOfView + 0.1f;
        }
        Debug.Log("fine stringi");
    }
	IEnumerator TimerTalrovik(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		timerTalrovikFinito = true;
	}
}
