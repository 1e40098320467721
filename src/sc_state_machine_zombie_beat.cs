/*
 * Drives the game's screens as an integer state machine polled in Update: state 0 resolves the
 * sc_tools, version manager and mainframe components, gives each UI element an anchor and a
 * parent, then goes to the nickname prompt or the main menu. Most screens use a pair of states:
 * one runs once to hide every element with Deactivator, show the needed ones with PlaceUI or
 * PlaceUITemp and move the camera with PlaceCamera, and the next waits for Escape, the Esc button
 * or keypad keys. Many entry states are never assigned inside Update, so they run only after stato
 * is written from outside. Interstitials and banners go through sc_tools, gated by zeroAdv,
 * bannerOn, massiveAdv and a play counter, while play itself is started, paused, resumed and
 * stopped on the mainframe component.
 */
using UnityEngine;
using System.Collections;

public class sc_state_machine_zombie_beat : MonoBehaviour 
{
	/// <summary>
	/// State read by Update on every frame; a new value written from outside takes effect on the
	/// next frame, and 0 runs the one-time setup.
	/// </summary>
	public int stato;
    /// <summary>
    /// When zeroAdv is true, every interstitial, banner and more-games call made from Update is
    /// skipped; massiveAdv adds interstitials at setup and on exit, and bannerOn gates each banner
    /// show and hide.
    /// </summary>
    public bool zeroAdv, massiveAdv, bannerOn;
    /// <summary>
    /// Screen elements addressed by index; state 0 writes anchors and parents for indexes 0 to 34,
    /// so this array needs at least 35 entries.
    /// </summary>
    public Transform[] ui;
    public Transform _GUI;
    /// <summary>
    /// Built in state 0 in parallel with ui: uiParent holds the parent each element receives, and
    /// uiPos holds the anchor whose world position and rotation PlaceUI copies.
    /// </summary>
    Transform[] uiParent, uiPos;
    public Camera cameraMain;
    /// <summary>
    /// Camera presets; Update passes index 0 in states 1000, 1200 and 1400 and index 1 everywhere
    /// else.
    /// </summary>
    public Camera[] cameraPosizioni;
    [HideInInspector]
    public bool paid;
    /// <summary>
    /// Number of counted events between interstitials; with 3, every third count shows one.
    /// </summary>
    public int interstitialOgni;
    /// <summary>
    /// The counter rises at each game start in 1000 and 1400 and at each leaderboard exit in 740; n
    /// is a shared loop index used by state 0 and Deactivator.
    /// </summary>
    int giocateSenzaInterstitial, n;
    public int platform;
    /// <summary>
    /// comunicazioneScore receives the final score text in state 4950.
    /// </summary>
    public GameObject comunicazioneScore, mainframe;
    sc_mainframe_zombie_beat mainframeS;
    public bool gameCenter;
	public GameObject versionManager;
	sc_version_manager versionmS;

	public GameObject ztools;
	sc_tools toolz;
    /// <summary>
    /// True while a Temporizzatore delay is running; state 405 polls it.
    /// </summary>
    bool aspetta;
    /// <summary>
    /// The pending PlaceUITemp of the screen shown; Deactivator stops it with that screen.
    /// </summary>
    Coroutine uiTemp;

	void Start () 
	{

	}

	/// <summary>
	/// Each frame runs exactly one case; setup states do their work once and move on, while waiting
	/// states only check input, so a state left unchanged repeats on the next frame.
	/// </summary>
	void Update () 
	{
		switch (stato)
		{
			case 0: // inizializzazione
                // Every other state uses toolz, versionmS or mainframeS, so this case has to run
                // before any of them.
                toolz = ztools.GetComponent<sc_tools>();

				versionmS = versionManager.GetComponent<sc_version_manager>();
				mainframeS = mainframe.GetComponent<sc_mainframe_zombie_beat>();   

				paid = versionmS.paid;
                    
                // The & operator evaluates both bools and gives the same result as &&; a startup
                // interstitial appears only when ads are on and massiveAdv is set.
                if (!zeroAdv & massiveAdv)
                    toolz.ShowInterstizial();

				uiPos = new Transform[ui.Length];
                uiParent = new Transform[ui.Length];

                // Default parent for every element; indexes 0 to 34 are overwritten below, so only
                // elements past index 34 keep _GUI.
                for(n=0;n<uiParent.Length;++n)
                    uiParent[n] = _GUI;

                // Elements 18 and 23 get noPos, so PlaceUI only activates them and leaves their
                // position and rotation as they are.
                uiPos[0] = toolz.center;
                uiPos[1] = toolz.downLeft;
                uiPos[2] = toolz.downRight;
                uiPos[3] = toolz.centerDown;
                uiPos[4] = toolz.centerUp;
                uiPos[5] = toolz.center;
                uiPos[6] = toolz.center;
                uiPos[7] = toolz.center;
                uiPos[8] = toolz.center;
                uiPos[9] = toolz.center;
                uiPos[10] = toolz.center;
                uiPos[11] = toolz.downLeft;
                uiPos[12] = toolz.downLeft;
                uiPos[13] = toolz.center;
                uiPos[14] = toolz.center;
                uiPos[15] = toolz.center;
                uiPos[16] = toolz.center;
                uiPos[17] = toolz.center;
                uiPos[18] = toolz.noPos;
                uiPos[19] = toolz.upLeft;
                uiPos[20] = toolz.center;
                uiPos[21] = toolz.center;
                uiPos[22] = toolz.center;
                uiPos[23] = toolz.noPos;
                uiPos[24] = toolz.center;
                uiPos[25] = toolz.downLeft;
                uiPos[26] = toolz.center;
                uiPos[27] = toolz.center;
                uiPos[28] = toolz.downLeft;
                uiPos[29] = toolz.downLeft;
                uiPos[30] = toolz.center;
                uiPos[31] = toolz.center;
                uiPos[32] = toolz.downLeft;
                uiPos[33] = toolz.center;
                uiPos[34] = toolz.downLeft;

                uiParent[00] = toolz.cameraGui.transform; // pulsanti selesi
                uiParent[01] = toolz.cameraGui.transform;
                uiParent[02] = toolz.cameraGui.transform;
                uiParent[03] = toolz.cameraGui.transform;
                uiParent[04] = toolz.cameraGui.transform;
                uiParent[05] = toolz.cameraGui.transform;
                uiParent[06] = toolz.cameraGui.transform;
                uiParent[07] = toolz.cameraGui.transform;
                uiParent[08] = toolz.cameraGui.transform;
                uiParent[09] = toolz.cameraGui.transform;
                uiParent[10] = toolz.cameraGui.transform;
                uiParent[11] = toolz.cameraGui.transform;
                uiParent[12] = toolz.cameraGui.transform;
                uiParent[13] = toolz.cameraGui.transform;
                uiParent[14] = toolz.cameraGui.transform;
                uiParent[15] = toolz.cameraGui.transform;
                uiParent[16] = toolz.cameraGui.transform;
                uiParent[17] = toolz.cameraGui.transform;
                // A null parent moves element 18 to the scene root, so it stops following the GUI
                // camera.
                uiParent[18] = null;
                uiParent[19] = toolz.cameraGui.transform;                
                uiParent[20] = toolz.cameraGui.transform;
                uiParent[21] = toolz.cameraGui.transform;
                uiParent[22] = toolz.cameraGui.transform;
                uiParent[23] = toolz.cameraGui.transform;
                uiParent[24] = toolz.cameraGui.transform;
                uiParent[25] = toolz.cameraGui.transform;
                uiParent[26] = toolz.cameraGui.transform;
                uiParent[27] = toolz.cameraGui.transform;
                uiParent[28] = toolz.cameraGui.transform;
                uiParent[29] = toolz.cameraGui.transform;
                uiParent[30] = toolz.cameraGui.transform;
                uiParent[31] = toolz.cameraGui.transform;
                uiParent[32] = toolz.cameraGui.transform;
                uiParent[33] = toolz.cameraGui.transform;
                uiParent[34] = toolz.cameraGui.transform;
                
                // Reparenting happens only here; the rest of the class only moves and toggles
                // elements.
                for (n = 0; n < ui.Length; ++n)
                {
                    ui[n].parent = uiParent[n];
                }

                stato = 100;
                // Ends in 99 (hide all, banner, main menu) when a nickname is ready, otherwise in
                // 50 to ask for one.
                if (toolz.nicknameReady) { stato = 99; }
                else { stato = 50; }

			break;

            #region fine finta pubblicità
            // Update never sets 30; this path runs only after an outside write, and it leaves
            // through state 35 on Esc or Escape.
            case 30: // fine gioco pubblicita
                if (!zeroAdv)
                    toolz.ShowInterstizial();

                if (!zeroAdv & bannerOn)  
                    toolz.HideBanner();

                Deactivator();
                PlaceUI(31);
                PlaceUI(18);
                PlaceCamera(1);
                stato = 35;
            break;

            case 35: // fine gioco pubblicita
                if (Input.GetButton("Esc")) { stato = 99; }
                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 99; }
            break;
            #endregion 

            #region istruzioni gioco

            case 50: // fine gioco
                // Cleared before the prompt opens, so state 60 leaves through this flag only once
                // something sets it true again.
                toolz.nicknameReady = false;                
                Deactivator();
                PlaceUI(14); // "digita il tuo nick"
                PlaceUI(18); // reticolo
                // The input field starts filled with the current nickname.
                ui[14].gameObject.GetComponent<sc_input_field_manager>().TextInputNow(toolz.nickname);
                PlaceCamera(1);
                stato = 60;
            break;

            case 60: // fine gioco
                 if (toolz.nicknameReady) { stato = 99; }

                 if (Input.GetButton("Esc")) { stato = 99; }
                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 99; }
            break;

            // Hub state reached by most exits: it hides everything, shows the banner and passes to
            // 100.
            case 99: 
                Deactivator();
                if (!zeroAdv & bannerOn)  toolz.ShowBanner();
                stato = 100;
            break;

            // Shows the main menu, element 0, over element 18 with camera preset 1.
            case 100: // start
                PlaceUI(18);
                PlaceCamera(1);               
                PlaceUI(0); // fine gioco menu
                stato = 110;
            break;

            case 110: // fine gioco menu

                // Escape on the main menu leads to the exit sequence 8000, not back to 99.
                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 8000; }

            break;

            case 200: // fine gioco istruzioni
                Deactivator();
                PlaceUI(18);
                PlaceCamera(1);
                PlaceUI(15);
                PlaceUI(11);
                PlaceUI(17);
                // The nickname element receives the current nickname on each visit to this screen.
                ui[17].gameObject.GetComponent<sc_nickname_insert>().NickNow(toolz.nickname);
                stato = 210;
            break;

            case 210: // fine gioco istruzioni

                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 99; }
            break;

            // 220 and 230 each run for one frame and return to 210 without redrawing the screen;
            // 220 toggles audio through toolz and 230 flips sfxOn.
            case 220: // questo è in musica off e on
                toolz.ToggleAudio();
                stato = 210;
            break;

            case 230:
                if (toolz.sfxOn)
                    toolz.sfxOn = false;
                else
                    toolz.sfxOn = true;
                stato = 210;
            break;
            #endregion

            #region high scores
            case 300: // fine gioco miglior punteggio3
                if (!zeroAdv & bannerOn)  toolz.HideBanner();               
                Deactivator();
                PlaceUI(18);
                PlaceCamera(1);
                PlaceUI(11);
                PlaceUI(16);
                stato = 310;
            break;

            case 310: // fine gioco miglior punteggio

                // Element 18 and camera preset 1 are reapplied on every frame while this screen
                // waits.
                PlaceUI(18);
                PlaceCamera(1);
                if (Input.GetKeyDown(KeyCode.Escape)) 
                { stato = 99; }
            break;
            #endregion

            #region credits
            case 400: // fine gioco credits2
                if (!zeroAdv & bannerOn)  toolz.HideBanner();
                
                Deactivator();
                PlaceUI(18);
                PlaceUI(5);
                PlaceCamera(1);
                // Example: entering 400 at t = 0 shows element 5 at once, aspetta clears near t =
                // 2 s, and state 405 then adds element 11 and moves to 410.
                Temporizzatore(2f);
                stato = 405;
            break;

            case 405: // aspetta istruzone precedente
                if (!aspetta) { PlaceUI(11); stato = 410;  }
            break;

            case 410: // fine gioco miglior punteggio

                // The Esc button, keypad period or enter, and Escape each return to 99.
                if (Input.GetButton("Esc")) { stato = 99; }

                if (Input.GetKey(KeyCode.KeypadPeriod) |
                    Input.GetKey(KeyCode.KeypadEnter)
                    ) { stato = 99; }

                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 99; }
            break;

            case 500: // fine gioco more games2
                if (!zeroAdv & bannerOn)  toolz.HideBanner();
                if (!zeroAdv)  toolz.ShowMoreGames();

                Deactivator();
                PlaceUI(18);
                PlaceUI(11);
                PlaceCamera(1);
                stato = 510;
            break;

            case 510: // fine gioco more games

                if (Input.GetButton("Esc")) { stato = 99; }

                if (Input.GetKey(KeyCode.KeypadPeriod) |
                    Input.GetKey(KeyCode.KeypadEnter))
                {
                    stato = 99;
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 99; }
	        break;
            #endregion

            #region nick name inserimento
            case 600: // nickname inserimento           
                if (!zeroAdv & bannerOn) toolz.HideBanner();	
                Deactivator();
                PlaceUI(18);
                PlaceUI(21);
                PlaceUI(34);  // tap different key
                // This input field starts empty, unlike the one in state 50.
                ui[21].gameObject.GetComponent<sc_input_field_manager>().TextInputNow(string.Empty);
                PlaceCamera(1);
                stato = 610;
            break;

            case 610:
                if (Input.GetButton("Esc")) { stato = 99; }

                if (Input.GetKey(KeyCode.KeypadPeriod) |
                    Input.GetKey(KeyCode.KeypadEnter)
                    ) { stato = 99; }

                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 99; }
            break;

            // States 630, 640, 670 and 680 each show one message, start a second element after 2
            // s, and park in a waiting state that changes only when stato is written from outside.
            case 630: // nickname accettato?
                toolz.Spia("tipo a taj " + toolz.InfoString());
                Deactivator();
                PlaceUI(7);
                PlaceUI(24); // hai inserito
                // A delayOFF of 0 keeps element 25 on until the next Deactivator.
                PlaceUITemp(25, 2f, 0f); // del nick selezionato
                stato = 635;
            break;

            case 635: // aspetta evento fine gioco
            break;

            case 640: // nickname accettato?2
                Deactivator();
                PlaceUI(27); // hai inserito
                PlaceUITemp(28, 2f, 0f); // un nickname troppo lungo
                stato = 645;
            break;

            case 645: // aspetta evento fine gioco
            break;

            case 670: // nickname accettato?4
                Deactivator();
                PlaceUI(26); // spazi consentiti sono trattati come underscore
                PlaceUITemp(23, 2f, 0f); // del nick selezionato
                stato = 675;
            break;

            case 675: // aspetta evento fine gioco
            break;

            case 680: // nickname accettato?
                Deactivator();
                PlaceUI(30); // hai inserito
                PlaceUITemp(29, 2f, 0f); // un nickname troppo lungo
                stato = 685;
            break;

            case 685: // aspetta evento fine gioco
            break;

            case 690: // nickname accettato
                // After notifying the mainframe, play resumes through 1200, which redraws the play
                // elements and calls PauseExit.
                mainframeS.EscoDalTaj();
                stato = 1200;                
            break;
            #endregion

            #region chart

            case 700: // leaderboard
                if (!zeroAdv & bannerOn)  toolz.HideBanner();                
                Deactivator();
                PlaceUI(18); // reticolo
                PlaceCamera(1);
                PlaceUI(10); // leaderboard
                // Shown after 1.2 s, unless the player has left the leaderboard before then.
                PlaceUITemp(32, 1.2f, 0f);
                // The chart refresh is requested after the leaderboard is shown.
                toolz.ChartBoardRefresh();
                stato = 710;
            break;

            case 710: // leaderboard menu  

                // Only the Esc button hides elements here; the keypad and Escape exits reach 740
                // with the leaderboard still up, and it is hidden a frame later when 740 passes to
                // 99.
                if (Input.GetButton("Esc"))
                { Deactivator(); 
                    stato = 740; 
                }
                
                if (Input.GetKey(KeyCode.KeypadPeriod) |
                    Input.GetKey(KeyCode.KeypadEnter))
                {
                    stato = 740;
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                    stato = 740;
            break;

            case 740: // leaderboard menu  

                // Example with interstitialOgni = 3 and an unpaid copy: counts 1 and 2 pass, count
                // 3 resets the counter to 0 and shows an interstitial when ads are on.
                giocateSenzaInterstitial += 1;
                if (!paid & giocateSenzaInterstitial >= interstitialOgni)
                {
                    giocateSenzaInterstitial = 0;
                    if (!zeroAdv) toolz.ShowInterstizial();
                }

                stato = 99;
            break;

            case 800: // leaderboard menu  
                // Opens the platform leaderboard and parks in 810 until stato is written from
                // outside.
                toolz.ShowGameCenter();
                stato = 810;
            break;

            case 810: // leaderboard menu  
            break;
            #endregion

            #region game play
            case 1000: // attivo gioco
                if (!zeroAdv & bannerOn)  toolz.HideBanner();
                
                Deactivator();
                PlaceCamera(0);
                // Element 4 appears here only after at least one finished game, while 1200 and
                // 1400 always show it.
                if (toolz.partiteGiocate>0) 
                    PlaceUI (4);                
                PlaceUI (1); // selesadd
                PlaceUI (2); // puntiungioco
                PlaceUI (3); // puntilog
                PlaceUI (6); // amatide
                PlaceUI (19); // pulsantiipausa
                // The mainframe is enabled before GameStart so its per-frame work runs during
                // play.
                mainframeS.enabled = true;
                giocateSenzaInterstitial += 1;
                mainframeS.GameStart();
                stato = 1100;
            break;

            case 1100: // durante gioco forever

                // Escape during play opens the pause sequence.
                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 2000; }
                
            break;
            #endregion

            #region vars
            case 1200: // da riprendere

                if (!zeroAdv & bannerOn)  toolz.HideBanner();
                  
                Deactivator();
                PlaceCamera(0);
                PlaceUI (1); // selesadd
                PlaceUI (2); // puntiungioco
                PlaceUI (3); // puntilog
                PlaceUI (4); // gamepadfix
                PlaceUI (6); // amatide
                PlaceUI(19); // pulsantiipausa
                mainframeS.PauseExit();
                stato = 1100;
            break;

            case 1400: // verso play

                if (!zeroAdv & bannerOn)  toolz.HideBanner();
                Deactivator();
                PlaceCamera(0);
                PlaceUI (1); // selesadd
                PlaceUI (2); // puntiungioco
                PlaceUI (3); // puntilog
                PlaceUI (4); // gamepadfix
                PlaceUI (6); // amatide
                PlaceUI(19);
                // Stopping before starting restarts a running game instead of stacking a second
                // start.
                mainframeS.GameStop();
                giocateSenzaInterstitial += 1;
                mainframeS.GameStart();
                stato = 1100;
            break;

            case 1600: // rott
                Deactivator();
                // Ends the game and returns to the hub without a score screen.
                mainframeS.GameStop();
                stato = 99;
            break;
            #endregion

            #region pause
            case 2000: // pausa al gioco
                if (!zeroAdv & bannerOn) toolz.ShowBanner();

                // While speed is not above zero, stato stays 2000 and this check repeats next
                // frame, calling ShowBanner on each of those frames when banners are on.
                if (mainframeS.speed > 0)
                {			
                    Deactivator();
                    mainframeS.Pause();
                    PlaceUI (20); // test pausa
                    stato = 2100;
                }
            break;

            case 2100: // gioco in pausa
                // All three inputs resume play through 1200.
                if (Input.GetButton("Esc")) { stato = 1200; }

                if (Input.GetKey(KeyCode.KeypadPeriod) |
                    Input.GetKey(KeyCode.KeypadEnter))
                {
                    stato = 1200;
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 1200; }
            break;
            #endregion

            #region manage highscore
            case 4950: // è finita il gioco
                if (!zeroAdv & bannerOn) toolz.ShowBanner();
                
                Deactivator();
                PlaceUI (7);
                PlaceCamera(1);
                PlaceUI(18);
                // Example: nickname "ab" with 120 points shows "ab Score : 120"; the score is then
                // sent to the chart and 4960 waits for an outside write.
                comunicazioneScore.GetComponent<TextMesh>().text = toolz.nickname + " Score : " + mainframeS.punti.ToString();
                toolz.ScoreInChart(mainframeS.punti);
                stato = 4960;            
            break;

            case 4960: // aspetta evento fine gioco
            break;

            case 5000: // UI hai fatto il record
                // The photo variant is chosen only when the camera is ready and the score is in
                // the top ten.
                if (toolz.camReady & toolz.isInTopTen) { stato = 5400; }
                else { stato = 5200; }
                
            break;

            case 5200: // UI BASE
                PlaceUI (8); 
                PlaceUITemp (12, 1f, 0f);
                // Element 13 gets its text here without being activated by this state.
                ui[13].gameObject.GetComponent<tk2dTextMesh>().text = "senza foto";
            stato = 5210;
            break;

            case 5210:
                // Escape goes on to the leaderboard sequence 700.
                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 700; }
            break;

            case 5400: // UI PHOTO
                PlaceUI(8);
                PlaceUITemp(12, 1f, 0f);
                ui[13].gameObject.GetComponent<tk2dTextMesh>().text = "CON foto"; 
            stato = 5410;
            break;

            case 5410:
                if (Input.GetButton("Esc"))
                { stato = 700; }

                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 700; }
            break;
            #endregion

            #region exit
            case 8000: // va in uscita
                if (!zeroAdv & bannerOn) toolz.HideBanner();
                // With ads on and massiveAdv set, the interstitial appears 0.2 s later while
                // element 33 is shown; Deactivator does not cancel that delay because its
                // coroutine is not stored.
                if (!zeroAdv & massiveAdv)
                {
                    StartCoroutine(InterstitialDelay(0.2f));
                    Deactivator();
                    PlaceUI(33);
                    stato = 8100;
                }
                else
                    stato = 8200;
            break;

            case 8100: // si attende e poi si visualizza pubblicita
                // Escape after the ad moves on to quitting.
                if (Input.GetKeyDown(KeyCode.Escape))
                { stato = 8200; }
            break;

            case 8200: // esci
                // Application.Quit is called on every frame while stato stays 8200.
                Application.Quit();
            break;
            #endregion

        }
	}

    /// <summary>
    /// Stops the pending delayed element, then hides every element, so a delayed element cannot
    /// appear on the next screen.
    /// </summary>
    void Deactivator() // spegne oggi UI
    {
        // uiTemp holds only the latest PlaceUITemp, so an earlier one still running is not stopped
        // here.
        if (uiTemp != null) StopCoroutine(uiTemp);
        for (n = 0; n < ui.Length; ++n)
            ui[n].gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides one element and leaves any pending PlaceUITemp running.
    /// </summary>
    public void DeactivatorSingle(int u) // spegne la UI spedita UI
    {
        ui[u].gameObject.SetActive(false);
    }
    
    /// <summary>
    /// u must be a valid index in both ui and uiPos; elements with the noPos anchor are only
    /// activated, others also take the anchor's world position and rotation.
    /// </summary>
    public void PlaceUI(int u) // posiziona della UI
    {
        if (uiPos[u] == toolz.noPos)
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

    /// <summary>
    /// Stores the handle so Deactivator can cancel this delayed placement when the screen changes.
    /// </summary>
    public void PlaceUITemp(int iu, float idelayON, float idelayOFF) 
    {
        uiTemp = StartCoroutine(IPlaceUITemp(iu, idelayON, idelayOFF));
    }

    /// <summary>
    /// Waits delayON seconds, then places element u the same way PlaceUI does.
    /// </summary>
    public IEnumerator IPlaceUITemp(int u, float delayON, float delayOFF) // posiziona della UI
    {
        yield return new WaitForSeconds(delayON);

        if (uiPos[u] == toolz.noPos)
        {
            ui[u].gameObject.SetActive(true);          
        }
        else
        {
            ui[u].gameObject.SetActive(true);
            ui[u].position = uiPos[u].position;
            ui[u].rotation = uiPos[u].rotation;
        }

        // A delayOFF of 0 leaves the element on; every call in Update passes 0.
        if (delayOFF != 0)
        {
            yield return new WaitForSeconds(delayOFF);
            ui[u].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reparents the main camera first and then copies the preset's world position, rotation and
    /// field of view, so the camera matches the preset under its new parent before
    /// toolz.TalrovikGui runs.
    /// </summary>
    public void PlaceCamera(int u) // posiziona la camera
    {
        cameraMain.transform.parent = cameraPosizioni[u].transform.parent;
        cameraMain.transform.position = cameraPosizioni[u].transform.position;
        cameraMain.transform.rotation = cameraPosizioni[u].transform.rotation;
        cameraMain.fieldOfView = cameraPosizioni[u].fieldOfView;  
	    toolz.TalrovikGui();
    }

    /// <summary>
    /// Sets the next state directly; Update acts on it on the next frame.
    /// </summary>
    void ButtonClick (int newStato)
    {
        stato = newStato;
    }

    /// <summary>
    /// Shows an interstitial after timex seconds; used only by the exit sequence with 0.2 s.
    /// </summary>
    IEnumerator InterstitialDelay (float timex)
    {
        yield return new WaitForSeconds(timex);
        toolz.ShowInterstizial();
    }

    /// <summary>
    /// With overlapping calls, the first timer to finish clears aspetta even if a later one is
    /// still running.
    /// </summary>
    void Temporizzatore (float timex) // SPER previsto ASPE non previsto
    {
        aspetta = true;
        StartCoroutine(ITemporizzatore(timex));
    }

    IEnumerator ITemporizzatore (float itimex)
    {
        yield return new WaitForSeconds(itimex);
        aspetta = false;
	}
}
