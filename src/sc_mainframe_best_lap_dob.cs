/*
 * Runs the player's side of a race. GameStart looks up the readout text meshes, then either
 * creates a Photon connector, whose room join triggers OnJoinedRoom to spawn the car, one bot and
 * (on the master) the central time, or turns on Photon offline mode and spawns them locally before
 * adding the remaining bots one per second. While playing is set, FixedUpdate refreshes the speed,
 * lap and distance readouts and computes the power handed to the player's car. In race mode that
 * power ramps with the throttle; in quiz mode it is full only while a Boost coroutine holds boost.
 * Start must run before GameStart, and GameStop or Reset tears down what these methods created.
 */
using UnityEngine;
using System.Collections;

public class sc_mainframe_best_lap_dob : Photon.MonoBehaviour
{
	public bool isQUIZ;
	public bool hideRoom;  
	private bool flip=false;
	/// <summary>
	/// When set, each physics step starts power from aiPower, which is redrawn after every finished
	/// lap, and the throttle then nudges it up or down by one step.
	/// </summary>
	public bool botBastardActive;
	// variabili
	public int giriGara;
	public float tempoQualifiche;

	// prefabs
	public GameObject PhotonConnectPrefab;		
	public GameObject carPrefab;	
	public GameObject car;
	/// <summary>
	/// Length of the bot array built in Start; slot 0 is written in every start path, so this must
	/// be at least 1.
	/// </summary>
	public int numeroMaxBot;
	public GameObject botPrefab;		
	public GameObject[] bot;
	public GameObject centralTimePrefab;		
	public GameObject centralTime;
	public GameObject splineRoot;
	// interfaccia
	public GameObject throttle;
	public GameObject tachimetroSpeed;
	public GameObject tachimetroPower;
	public GameObject bestLapMesh;
	public GameObject currentLapMesh;
	public GameObject lastLapMesh;
	public GameObject kmTotaliMesh;
	public GameObject nicknameMesh;
	public GameObject masterMesh;
	//
	public float powerMax;
	public float powerNitro;
	public float speedAcceleratore;
	/// <summary>
	/// Seconds between updates of the speed readout; the other readouts update every physics step.
	/// </summary>
	public float refreshInterval;
	//
	public Transform  postoInizialePlayer;
	public Transform  postoInizialeBot;
	//
	private float timeToRefresh;
	/// <summary>
	/// Player power, clamped to 0..powerMax in race mode; the readout shows a third of it as a
	/// percentage, so 300 reads "100 %".
	/// </summary>
	private float power;
	/// <summary>
	/// Starts at 180 in GameStart and is redrawn between 120 and 350 after each lap the player's
	/// car finishes.
	/// </summary>
	private float aiPower;
	//
	private tk2dTextMesh tachimetroSpeedS;
	private tk2dTextMesh tachimetroPowerS;
	private tk2dTextMesh bestLapMeshS;
	private tk2dTextMesh currentLapMeshS;
	private tk2dTextMesh lastLapMeshS;
	private tk2dTextMesh kmTotaliS;
	private tk2dTextMesh nicknameS;
	private tk2dTextMesh masterS;
	//
	private sc_car carS;
	//
	private sc_button_accelleratore throttleS;
	/// <summary>
	/// Gates all work in FixedUpdate; set by GameStart and cleared by GameStop.
	/// </summary>
	private bool playing;
	//
	public GameObject totem;
	private sc_totem_bestlap totemS;
	private PhotonPlayer yoPhotonPlayer;
	public GameObject stateMachine;
	private GameObject photonConnector;
	public GameObject ztools;
	private sc_tools toolz;
	private bool boost;
	
	/// <summary>
	/// Sets up the tools reference and the bot array that GameStart and the spawn methods use, so
	/// it has to run first.
	/// </summary>
	void Start()
	{
		toolz = ztools.GetComponent<sc_tools>();
		bot = new GameObject[numeroMaxBot];
	}
	
	public void GameStart(bool offline	)
	{
		tachimetroSpeedS = tachimetroSpeed.GetComponent<tk2dTextMesh>();		
		tachimetroPowerS = tachimetroPower.GetComponent<tk2dTextMesh>();
		bestLapMeshS = bestLapMesh.GetComponent<tk2dTextMesh>();
		currentLapMeshS = currentLapMesh.GetComponent<tk2dTextMesh>();		
		lastLapMeshS = lastLapMesh.GetComponent<tk2dTextMesh>();
		kmTotaliS = kmTotaliMesh.GetComponent<tk2dTextMesh>();
		masterS = masterMesh.GetComponent<tk2dTextMesh>();
		nicknameS = nicknameMesh.GetComponent<tk2dTextMesh>();
		//
		throttleS = throttle.GetComponent<sc_button_accelleratore>();
		nicknameS.text = toolz.nickname;
		if (!offline)
		{
			// Online path: the connector gets this object as its mainframe, which is how the
			// Photon room messages below reach it.
			photonConnector = Instantiate(PhotonConnectPrefab,postoInizialePlayer.position, Quaternion.identity) as GameObject;
			// metto mainframe in sc_ConnectAndJoinRandom
			photonConnector.GetComponent<sc_ConnectAndJoinRandom>().mainframe = this.gameObject;	
		}
		else  // OFFLINE
		{
			// Photon offline mode lets the connection check in FixedUpdate pass without a room.
			PhotonNetwork.offlineMode = true;
			Debug.Log("**************   OFFLINE MODE ON ***************");
			OffLineModeTalrovik();
		}
		timeToRefresh = Time.time + refreshInterval;
		playing = true;
		aiPower = 180f;
		// in gara (non nel quiz) il totem parte dalle prove libere
		if(!isQUIZ)
		{
			totemS = totem.GetComponent<sc_totem_bestlap>();
			totemS.giriGara = giriGara;
			totemS.durataQualificazione = tempoQualifiche;
			totemS.stato = 10;
		}
	}		
	
	/// <summary>
	/// Ends the race: time runs again, the bots still to come are not made and the car, the bots
	/// and the central time made here are destroyed.
	/// </summary>
	public void GameStop()
	{		
		Time.timeScale = 1;
		playing = false;
		StopAllCoroutines();
		// StopAllCoroutines stops any running IBoost before it clears boost, so it is reset by
		// hand here.
		boost = false;
		Destroy(car);
		Destroy(centralTime);
		for (int n = 0; n < bot.Length; n++)
			Destroy(bot[n]);
	}

	
	public void Pause()
	{
		// With a time scale of 0, FixedUpdate stops running and WaitForSeconds timers stop
		// advancing until PauseExit.
		Time.timeScale = 0;
	}
	
	
	public void PauseExit()
	{		
		Time.timeScale = 1;
	}
	/// <summary>
	/// Destroying a null connector is harmless in offline mode, where none was created. GameStop
	/// also removes the offline cars, which PhotonNetwork.DestroyAll does not reach.
	/// </summary>
	public void Reset()
	{
		stateMachine.GetComponent<sc_state_machine_best_lap>().stato = 0;
		Destroy(photonConnector);
		playing=false;
		GameStop();
		stateMachine.GetComponent<sc_state_machine_best_lap>().stato = 0;
	}
	
	#region Photon messages
	
	// when a room is joined, instantiate a prefab
	void OnJoinedRoom()
	{
		Debug.Log("^^^^^^^^^^^^^^^^^^^^^^  JOINED ROOM");
		car = PhotonNetwork.Instantiate(this.carPrefab.name, postoInizialePlayer.position, Quaternion.identity, 0);
		yoPhotonPlayer = PhotonNetwork.player;
		// Every client spawns its own networked bot; only the master also spawns the central time.
		if(yoPhotonPlayer.isMasterClient)		
		{
			masterS.text = "MASTER";
			bot[0] = PhotonNetwork.Instantiate(this.botPrefab.name, postoInizialeBot.position, Quaternion.identity, 0);
			centralTime = PhotonNetwork.Instantiate(this.centralTimePrefab.name, postoInizialeBot.position, Quaternion.identity, 0);
			bot[0].GetComponent<sc_car>().SplineRoot = splineRoot;
			bot[0].GetComponent<sc_car>().powerMax = powerMax;
		}
		else
		{	
			masterS.text = "client";
			bot[0] = PhotonNetwork.Instantiate(this.botPrefab.name, postoInizialeBot.position, Quaternion.identity, 0);
			bot[0].GetComponent<sc_car>().SplineRoot = splineRoot;
			bot[0].GetComponent<sc_car>().powerMax = powerMax;
		}
		carS = car.GetComponent<sc_car>();
		carS.SplineRoot = splineRoot;
		carS.powerMax = powerMax;		
	}
	
	
	public void OffLineModeTalrovik()
	{
		Debug.Log("dovrebbe instanziare e invece?");
		
		car = Instantiate(carPrefab, postoInizialePlayer.position, Quaternion.identity) as GameObject;
		masterS.text = "MASTER";
		bot[0] = Instantiate(botPrefab, postoInizialeBot.position, Quaternion.identity) as GameObject;
		centralTime = Instantiate(centralTimePrefab, postoInizialeBot.position, Quaternion.identity) as GameObject;
		bot[0].GetComponent<sc_car>().SplineRoot = splineRoot;
		bot[0].GetComponent<sc_car>().powerMax = powerMax;	
		carS = car.GetComponent<sc_car>();
		carS.SplineRoot = splineRoot;
		carS.powerMax = powerMax;
		
			
		// Only the offline path fills bot slots past 0.
		StartCoroutine(CreaNewBot());
	}
	
	
	/// <summary>
	/// Fills bot slots 1 and up, waiting one second before each, so with numeroMaxBot 4 the extra
	/// bots appear after 1, 2 and 3 seconds.
	/// </summary>
	IEnumerator CreaNewBot()
	{
		Debug.Log("^^^^^^^^^^ ci sono arrivato");
		for (int n = 1; n < bot.Length; n++)
		{
			Debug.Log("^^^^^^^^^^ sono qui aspettando");
			yield return new WaitForSeconds(1);
			bot[n] = Instantiate(botPrefab, postoInizialeBot.position, Quaternion.identity) as GameObject;
			bot[n].GetComponent<sc_car>().SplineRoot = splineRoot;
			bot[n].GetComponent<sc_car>().powerMax = powerMax;
			Debug.Log("^^^^^^^^^^ istanziato?");
		}
	}
	void OnPhotonPlayerConnected()
	{
		carS.AggiornaNuovo();
	}

	
	void OnMasterClientSwitched()
	{
		// The client that becomes master creates a new central time.
		if(yoPhotonPlayer.isMasterClient)		
		{
			centralTime = PhotonNetwork.Instantiate(this.centralTimePrefab.name, postoInizialeBot.position, Quaternion.identity, 0);
		}
	}
	#endregion

	void FixedUpdate()
	{
		// flip makes the room close only once, not every physics step; offline or before the
		// room is joined there is no room to close.
		if(hideRoom && !flip && PhotonNetwork.room != null)
		{
			PhotonNetwork.room.open = false;
			flip=true;
		}
		
			
		if( playing && car != null) // la macchina del player megalocal
		{
			// Online but not in a room: no readout or power update this step.
			if(!PhotonNetwork.offlineMode && PhotonNetwork.connectionStateDetailed != PeerState.Joined)
			    return;
			tachimetroPowerS.text = (Mathf.Round(power/3)).ToString()+" %";
			// ogni interval fa il refresh velocita
			if (Time.time > timeToRefresh)
			{
				tachimetroSpeedS.text = Mathf.Round(carS.speed).ToString();
				timeToRefresh = Time.time + refreshInterval;  // <<<<< INTERVALLO REFRESH
			}
			//
			bestLapMeshS.text = "  Best Lap : "+(Mathf.Round(carS.bestLap*100)/100).ToString();
			currentLapMeshS.text = " Lap : "+(Mathf.Round(carS.currentLap*100)/100).ToString();		
			lastLapMeshS.text = " Last Lap : "+(Mathf.Round(carS.lastLap*100)/100).ToString();
			kmTotaliS.text = (Mathf.Round(carS.kmTotali*10)/10).ToString()+" KM";
			// The lap flag is consumed here so aiPower is redrawn once per lap.
			if(carS.finitoGiro)
			{
				carS.finitoGiro = false;
				aiPower = Random.Range(120f, 350f);
			}
			if(botBastardActive)
			{
				power = aiPower;
			}
				
			if(!isQUIZ)
			{
				// Throttle ramp: with speedAcceleratore 5 and powerMax 300, holding takes 60 steps
				// to reach full power and releasing drops 10 per step, so 30 steps back to 0.
				if(throttleS.accellera || Input.GetKey("up") || Input.GetKey ("space")|| Input.GetKey("w"))
				{
					power = power + speedAcceleratore;
					if(power>powerMax)
						power = powerMax;
				}
				else
				{
					power = power - speedAcceleratore*2;
					if(power < 0)
						power = 0;
				}
			}
			else
			{
				// Quiz mode ignores the throttle; power is all or nothing depending on boost.
				if(boost)
					power = powerMax;
				else
					power = 0;
			}
			carS.power = power;
		}
	}
	/// <summary>
	/// Each call starts its own timer, and whichever timer ends first sets boost back to false.
	/// </summary>
	public void Boost(float boostTime)
	{
		StartCoroutine(IBoost(boostTime));
	}
	public IEnumerator IBoost(float iboostTime)
	{
		boost = true;
		yield return new WaitForSeconds(iboostTime);
		boost = false;
	}
}
