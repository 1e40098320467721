/*
 * Builds a scoreboard of text lines under a title and fills it from every object tagged cars.
 * Start clones the scritta template once per slot in scritte, stepping down by interlinea. While
 * daiAggiorna is true, Update starts a ranking pass each frame, which sorts the cars and writes
 * each one's figures and color into the lines in order.
 */
using UnityEngine;
using System.Collections;

public class sc_tabellone : MonoBehaviour {

	public GameObject scritta;
	public GameObject[] scritte;
	public Transform titolo;
	public float interlinea;
	private int n;
	public bool daiAggiorna;
	
	// Use this for initialization
	void Start () {
	
		// The y value drops before each clone, so the first line sits one interlinea below the
		// title.
		Vector3 posizioneCorrente = titolo.position;
		for(n = 0; n < scritte.Length; n+=1){
			posizioneCorrente.y -= interlinea;
			scritte[n] = Instantiate(scritta, posizioneCorrente, titolo.rotation) as GameObject;
			scritte[n].transform.parent = transform;
			scritte[n].transform.localScale = scritta.transform.localScale;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(daiAggiorna){
			StartCoroutine(AggiornaClassifica());
		}
		
	}
	
	private IEnumerator AggiornaClassifica(){
		GameObject[] cars = GameObject.FindGameObjectsWithTag("cars"); //son le macchine di tutti i player, non solo mia
		for(int lmn = 0; lmn < cars.Length; lmn+=1){
			// This is a bubble sort: more laps rank first, and for equal laps the lower
			// totalTimeLaps ranks first.
			for(int n = 0; n < cars.Length-lmn-1; n+=1){
				GameObject cacheCar;
				if(cars[n].GetComponent<sc_car_broadcast>().giri < cars[n+1].GetComponent<sc_car_broadcast>().giri){
					cacheCar = cars[n];
					cars[n] = cars[n+1]; 
					cars[n+1] = cacheCar;
				}else if(cars[n].GetComponent<sc_car_broadcast>().giri == cars[n+1].GetComponent<sc_car_broadcast>().giri){
					if(cars[n].GetComponent<sc_car_broadcast>().totalTimeLaps > cars[n+1].GetComponent<sc_car_broadcast>().totalTimeLaps){
						cacheCar = cars[n];
						cars[n] = cars[n+1]; 
						cars[n+1] = cacheCar;
					}
				}
			}
		}
		
		for(int l = 0; l < cars.Length; l+=1){
			// Times are rounded to hundredths. For example, 83.4567 becomes 8345.67 after
			// multiplying by 100, rounds to 8346, and shows as 83.46.
			scritte[l].GetComponent<TextMesh>().text =  
				cars[l].GetComponent<sc_car_broadcast>().giri + " - " + 
				Mathf.Round((float)(cars[l].GetComponent<sc_car_broadcast>().totalTimeLaps*100))/100 + " - " + 
				Mathf.Round((float)(cars[l].GetComponent<sc_car_broadcast>().lastLap*100))/100 + " - " + 
				Mathf.Round((float)(cars[l].GetComponent<sc_car_broadcast>().bestLap*100))/100; 	
			scritte[l].GetComponent<Renderer>().material.color  = cars[l].GetComponent<Renderer>().material.color;
		}
		
		yield return new WaitForSeconds(0.2f);
	}
	
}
