using UnityEngine;
using System.Collections;

/// <summary>
/// Race controller: ranks the cars that are children of this object, drives the leaderboard strips,
/// the grid and the end-of-race flow.
/// </summary>
public class sc_totem_bestlap : Photon.MonoBehaviour {

	public int stato;
	public string[] evento;
	public double orarioFineProve;
	public double orarioPartenzaSemaforo;
	public double orarioBastaUltimi;
	public double durataQualificazione;
	public int giriGara;
	public int giriRestanti;
	public int maxPlayer;
	public Camera cameraM;
	public GameObject[] playerz;
	public sc_car_broadcast[] playerCars;
	public int[] classifica;
	public GameObject grigliaDiPartenza;
	public GameObject chartListonePrefab;
	public Transform[] grigliaArray;
	public GameObject _GUI;
	public GameObject messageBoard;
	private tk2dTextMesh messageBoardS;
	public GameObject[] chartListoni;
	public float interlineaListoni;
	public GameObject mainframe;
	private string winner;
	public Material[] vernici;
	public Material[] matFB_Foto;
	public GameObject ztools;
	private sc_tools toolz;
	public bool grigliaOk;
	public GameObject semaforo;
	
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		toolz = ztools.GetComponent<sc_tools>();
		// maxPlayer fixes the number of strips and sizes every per-player array, and matFB_Foto
		// needs at least maxPlayer entries.
		playerz = new GameObject[maxPlayer];
		classifica = new int[maxPlayer];
		chartListoni = new GameObject[maxPlayer];
		messageBoardS = messageBoard.GetComponent<tk2dTextMesh>();
		grigliaArray = grigliaDiPartenza.GetComponentsInChildren<Transform>();
		
		for(int nnn = 0; nnn < maxPlayer; nnn += 1){
			Vector3 listonePos = toolz.centerUp.position;
			// The first strip sits 2.5 line spacings below centerUp. For example, with spacing 1
			// the strips are at -2.5, -3.5, -4.5 and so on.
			float posY2 = (2.5f*interlineaListoni + nnn*interlineaListoni);
			listonePos = new Vector3(listonePos.x, listonePos.y - posY2, listonePos.z);
			chartListoni[nnn] = Instantiate(chartListonePrefab, listonePos, Quaternion.identity) as GameObject;
			chartListoni[nnn].GetComponent<sc_manager_listoni_bestlap>().FB_foto.renderer.material = matFB_Foto[nnn];
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//PARTE A - STATI
		switch(stato){
			
		case(0): //uscita da game, start di tutto ed entrata nel totem
			messageBoardS.text = "";
			break;
			
		case(10): //creato il nuovo totem - messaggio "prove libere"			
			Mex("Free Practice", 0);
			orarioFineProve = Time.time + durataQualificazione;
			stato = 20;
			break;
			
			
		case(20): //prove in corso - classifica		
			if(Time.time > orarioFineProve) stato = 30;
			break;
			
			
		case(30): //prove libere concluse - messaggio "tempo a disposizione"		
			Mex("Practice Over", 0);
			grigliaOk = false;
			ClassificaGriglia();
			stato = 40;
			break;
			
			
		case(40): //schieramento in griglia - sposta macchine af		
			if(grigliaOk) stato = 50;
			break;
			
			
		case(50): //semaforo - messaggio "preparatevi"		
			Mex("Get Ready!", 0);
			semaforo.GetComponent<sc_semaforo>().via = true;
			stato = 60;
			break;
			
		case(60): //semaforo countdown - beep beep		
			if(semaforo.GetComponent<sc_semaforo>().partenza) stato = 70;
			break;
			
		case(70): //partenza		
			PartenzaGara();
			ChartRefresh();
			stato = 80;
			break;
			
		case(80): // GARA corso -> indicazioni su lap		
			if(giriRestanti == 0) stato = 90;
			break;
			
		case(90): //bandiera a scacchi		
			Festeggiamenti();
			stato = 100;
			break;
			
		case(100): //classifica		
			break;
		}
		
	}
	
	public void Mex(string messaggio, float durata){
		StartCoroutine(IMex(messaggio, durata));
	}
	
	private IEnumerator IMex(string messaggio, float durata){
		messageBoardS.text = messaggio;
		// A zero duration keeps the message until something else overwrites it; a newer message
		// stays when this one's time is up.
		if(durata != 0){
			yield return new WaitForSeconds(durata);
			if(messageBoardS.text == messaggio)
				messageBoardS.text = "";
		}
	}
	
	public void ChartRefresh(){ //prove libere
		// States below 30 are practice, ranked by best lap. Later states rank the race by laps and
		// then by total time.
		if(stato < 30){
			CheckIn();		
			//gestisco ordine classifica
			sc_car_broadcast[] classificaTemp = playerCars;
			
			//algoritmo insertion
			for(int i = 1; i < classificaTemp.Length; i++) {
				// quale elemento (key) dovrà essere confrontato
				sc_car_broadcast key = classificaTemp[i];
				int j;
				/* si ripete per tutti gli elementi precedenti all'elemento della
				chiave, questo ciclo viene interrotto quando si trova un elemento
				in cui non è più vero che a[j - 1] > key */
				for(j = i; j > 0 && classificaTemp[j - 1].bestLap > key.bestLap; j--) {
						/* l'elemento viene spostato in avanti di una posizione, in modo
						da liberare spazio ("il buco") dove poter effettuare l'inserimento */
						classificaTemp[j] = classificaTemp[j - 1];
				}
				/* l'elemento in esame viene posto nella posizione corrispondente, ovvero
				dove il precedente non è minore di esso*/
				classificaTemp[j] = key;
			}
			for(int i = 0; i < maxPlayer; i+=1){
				if(i < classificaTemp.Length){
					StartCoroutine(RefreshListoneQualifiche(chartListoni[i], classificaTemp[i], i));
				}else{
					chartListoni[i].SetActive(false);
				}
			}
		}else{ 
			//gara
			CheckIn();
			//gestisco ordine classifica
			sc_car_broadcast[] classificaTemp = playerCars;
			//algoritmo insertion
			for(int i = 1; i < classificaTemp.Length; i++) {
				// quale elemento (key) dovrà essere confrontato
				sc_car_broadcast key = classificaTemp[i];
				int j;
				/* si ripete per tutti gli elementi precedenti all'elemento della
				chiave, questo ciclo viene interrotto quando si trova un elemento
				in cui non è più vero che a[j - 1] > key */
				for(j = i; j > 0 && OrdineGara(classificaTemp[j - 1]) > OrdineGara(key); j--) { 
					/* l'elemento viene spostato in avanti di una posizione, in modo
					da liberare spazio ("il buco") dove poter effettuare l'inserimento */
					classificaTemp[j] = classificaTemp[j - 1];
				}
				/* l'elemento in esame viene posto nella posizione corrispondente, ovvero
				dove il precedente non è minore di esso*/
				classificaTemp[j] = key;
			}
			// The leader decides laps remaining. This requires at least one car, or
			// classificaTemp[0] throws.
			giriRestanti = giriGara - classificaTemp[0].giri;
			if(giriRestanti == 1){
				Mex("LAST! LAP!", 14);
			}else if(giriRestanti != 0){
				Mex(giriRestanti + " Laps to Go ", 0);
			}else{
				Mex(" *** FINISH! ***", 0);
			}
			
			for(int i = 0; i < maxPlayer; i+=1){
				if(i < classificaTemp.Length){
					StartCoroutine(RefreshListoneGara(chartListoni[i], classificaTemp[i], i));
					// Cars that have completed the full distance have their engine stopped at each
					// refresh.
					if(classificaTemp[i].giri == giriGara){
							classificaTemp[i].SpegniMotore();
					}
				}else{
					chartListoni[i].SetActive(false);
				}
			}
			winner = classificaTemp[0].nickname;
		}
	}
	
	
	private IEnumerator RefreshListoneQualifiche(GameObject listone, sc_car_broadcast car, int f){
		listone.SetActive(true);
		// Waits one frame after activation so the strip's own components are running before it
		// gets its text.
		yield return new WaitForEndOfFrame();
		listone.GetComponent<sc_manager_listoni_bestlap>().RefreshTextQualifiche(car);
	}
	
	private IEnumerator RefreshListoneGara(GameObject listone, sc_car_broadcast car, int f){
		listone.SetActive(true);
		yield return new WaitForEndOfFrame();
		listone.GetComponent<sc_manager_listoni_bestlap>().RefreshTextGara(car);
	}
	
	public void SpegniListoni(float ritardo){
		StartCoroutine(ISpegniListoni(ritardo));
	}
	
	private IEnumerator ISpegniListoni(float ritardo){
		yield return new WaitForSeconds(ritardo);
		for(int i = 0; i < maxPlayer; i+=1){
			// Strips switch off from last to first, 0.1 seconds apart.
			chartListoni[maxPlayer-1-i].SetActive(false);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	public void ClassificaGriglia(){
		CheckIn();		
		//gestisco ordine classifica
		sc_car_broadcast[] classificaTemp = playerCars;
		
		//algoritmo insertion
		for(int i = 1; i < classificaTemp.Length; i++) {
			// quale elemento (key) dovrà essere confrontato
			sc_car_broadcast key = classificaTemp[i];
			int j;
			/* si ripete per tutti gli elementi precedenti all'elemento della
			chiave, questo ciclo viene interrotto quando si trova un elemento
			in cui non è più vero che a[j - 1] > key */
			for(j = i; j > 0 && classificaTemp[j - 1].bestLap > key.bestLap; j--) {
                    /* l'elemento viene spostato in avanti di una posizione, in modo
                    da liberare spazio ("il buco") dove poter effettuare l'inserimento */
					classificaTemp[j] = classificaTemp[j - 1];
            }
            /* l'elemento in esame viene posto nella posizione corrispondente, ovvero
            dove il precedente non è minore di esso*/
            classificaTemp[j] = key;
        }
        // Strips past the number of cars are hidden, so a leftover strip never shows stale data.
        for(int i = 0; i < maxPlayer; i+=1){
			if(i < classificaTemp.Length){
				StartCoroutine(RefreshListoneQualifiche(chartListoni[i], classificaTemp[i], i));
			}else{
				chartListoni[i].SetActive(false);
			}
		}
		StartCoroutine(PosizionaSullaGriglia(classificaTemp));
	}
	
	public void ClassificaGara(){
		CheckIn();		
		//gestisco ordine classifica
		sc_car_broadcast[] classificaTemp = playerCars;
		
		//algoritmo insertion
		for(int i = 1; i < classificaTemp.Length; i++) {
			// quale elemento (key) dovrà essere confrontato
			sc_car_broadcast key = classificaTemp[i];
			int j;
			/* si ripete per tutti gli elementi precedenti all'elemento della
			chiave, questo ciclo viene interrotto quando si trova un elemento
			in cui non è più vero che a[j - 1] > key */
			for(j = i; j > 0 && OrdineGara(classificaTemp[j - 1]) > OrdineGara(key); j--) {
                    /* l'elemento viene spostato in avanti di una posizione, in modo
                    da liberare spazio ("il buco") dove poter effettuare l'inserimento */
					classificaTemp[j] = classificaTemp[j - 1];
            }
            /* l'elemento in esame viene posto nella posizione corrispondente, ovvero
            dove il precedente non è minore di esso*/
            classificaTemp[j] = key;
        }
        for(int i = 0; i < maxPlayer; i+=1){
			if(i < classificaTemp.Length){
				StartCoroutine(RefreshListoneQualifiche(chartListoni[i], classificaTemp[i], i));
			}else{
				chartListoni[i].SetActive(false);
			}
		}
	}
	
	public void Festeggiamenti(){
		CheckIn();		
		//gestisco ordine classifica
		sc_car_broadcast[] classificaTemp = playerCars;
		
		//algoritmo insertion
		for(int i = 1; i < classificaTemp.Length; i++) {
			// quale elemento (key) dovrà essere confrontato
			sc_car_broadcast key = classificaTemp[i];
			int j;
			/* si ripete per tutti gli elementi precedenti all'elemento della
			chiave, questo ciclo viene interrotto quando si trova un elemento
			in cui non è più vero che a[j - 1] > key */
			for(j = i; j > 0 && OrdineGara(classificaTemp[j - 1]) > OrdineGara(key); j--) {
                    /* l'elemento viene spostato in avanti di una posizione, in modo
                    da liberare spazio ("il buco") dove poter effettuare l'inserimento */
					classificaTemp[j] = classificaTemp[j - 1];
            }
            /* l'elemento in esame viene posto nella posizione corrispondente, ovvero
            dove il precedente non è minore di esso*/
            classificaTemp[j] = key;
        }
        for(int i = 0; i < maxPlayer; i+=1){
			if(i < classificaTemp.Length){
				StartCoroutine(RefreshListoneQualifiche(chartListoni[i], classificaTemp[i], i));
			}else{
				chartListoni[i].SetActive(false);
			}
		}
		// winner is set only by the race branch of ChartRefresh and is empty until that has run.
		Mex("The Winner is: " + winner, 0);
		StartCoroutine(Podio());
	}
	
	private IEnumerator Podio(){
		audio.Play();
		yield return new WaitForSeconds(2);
		audio.Play();
		yield return new WaitForSeconds(2);
		Mex("Ready for new Race?", 0);
		yield return new WaitForSeconds(3);
		StartCoroutine(IReset());
	}
	
	private IEnumerator IReset(){
		// Only the master client removes the networked objects. Every client waits 3 seconds and
		// then disconnects.
		if(PhotonNetwork.isMasterClient){
			PhotonNetwork.DestroyAll();
		}
		yield return new WaitForSeconds(3);
		PhotonNetwork.Disconnect();
		stato = 0;
		orarioFineProve = 0f;
		orarioPartenzaSemaforo = 0f;
		orarioBastaUltimi = 0f;
		durataQualificazione = 0;
		giriGara = 0;
		mainframe.GetComponent<sc_mainframe_best_lap_dob>().Reset();
	}
	
	/// <summary>
	/// grigliaArray[0] is the grid root itself, because GetComponentsInChildren includes the
	/// parent. Slot k therefore gets grigliaArray[k], and the grid needs more children than there
	/// are cars.
	/// </summary>
	private IEnumerator PosizionaSullaGriglia(sc_car_broadcast[] playerz){
		for(int posizione = 1; posizione < playerz.Length+1; posizione +=1){
			playerz[posizione-1].SpegniMotore();
		}
		yield return new WaitForSeconds(5);
		for(int posizione = 1; posizione < playerz.Length+1; posizione +=1){
			yield return new WaitForSeconds(0.3f);
			playerz[posizione-1].PosizionaInGriglia(grigliaArray[posizione]);
		}
		// grigliaOk becomes true only after every car is placed and a further 4 seconds have
		// passed.
		yield return new WaitForSeconds(4);
		grigliaOk = true;
	}
	
	public void RequestData(){
		CheckIn();
		for(int r = 0; r < playerCars.Length; r+=1){
			// Only the cars owned by this client send their data.
			if(playerCars[r].local){
				playerCars[r].Trasmetti();
			}
		}
	}
	
	/// <summary>
	/// Race order key: more laps first, then less total time. In double, so that no lap count
	/// overflows it.
	/// </summary>
	private double OrdineGara(sc_car_broadcast car){
		return (1000-car.giri)*99999999.0 + car.totalTimeLaps;
	}
	
	public void CheckIn(){
		// Cars count only while they are children of this object. Disabled children are skipped by
		// the default GetComponentsInChildren.
		playerCars = this.gameObject.GetComponentsInChildren<sc_car_broadcast>();	
	}
	
	public void CheckInRefresh(){
		playerCars = this.gameObject.GetComponentsInChildren<sc_car_broadcast>();
	}
	
	public void PartenzaGara(){
		CheckIn();
		for(int r = 0; r < playerCars.Length; r+=1){
			playerCars[r].AccendiMotore();
		}
	}
}
