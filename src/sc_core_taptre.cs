/*
 * Runs a field of moving balls. Start pools maxBalls copies of ballBase, hides them and enters
 * state -10. In that state Update reads the play area from the toolz corners, inset by raggioBall,
 * and then stops running until GameStart shows the balls and sets state 100. From then on Update
 * alternates between state 100, which picks a random target for each ball, and state 200, which
 * lerps every ball toward its target as avanzamento goes from 0 to 1. Pause and PauseExit change
 * the global Time.timeScale.
 */
using UnityEngine;

public class sc_core_taptre : MonoBehaviour {

	public int stato;
	public int punti;
	public float timeChange;

	public GameObject[] ball;
	private sc_ball_taptre[] ballS; 

	private Vector3[] startPoint;
	private Vector3[] endPoint;


	public GameObject ballBase;
	public float raggioBall;
	public int maxBalls;


	public float avanzamento;
	public float speedInitilal;
	public float speedIncrement;
	private float speedOperativa;
	public float zPiano ;

	public int level;
	public int round;

	private bool playing;

	public GameObject ztools;
	private sc_tools toolz;

	private float speed;
	private float xMin;
	private float yMin;
	private float xMax;
	private float yMax;


	// Use this for initialization
	void Start () {


		
		toolz = ztools.GetComponent<sc_tools>();

		// The inspector contents of ball are replaced by the pool created below.
		ball = new GameObject[maxBalls];
		ballS = new sc_ball_taptre[maxBalls];

		startPoint = new Vector3[maxBalls];
		endPoint = new Vector3[maxBalls];

		//Instanzia
		for(int n = 0;n<maxBalls;n++){
			ball[n] = Instantiate(ballBase, Vector3.zero, Quaternion.identity) as GameObject;
			ballS[n] = ball[n].GetComponent<sc_ball_taptre>();
			ball[n].name = ("ball_" + (n+1).ToString());
			ballS[n].id = n;
			ballS[n].Setup();
			ball[n].SetActive(false);

		}

		// playing stays true only until state -10 has run once; after that Update does nothing
		// until GameStart sets it again.
		playing = true;
		stato = -10;
		 
	}
	
	public void GameStart () {
		Debug.Log ("GAME START");

		for(int n = 0;n<maxBalls;n++){
			ball[n].SetActive(true);
		}

		playing = true;
		stato = 100;
		avanzamento = 0;
		speed = speedInitilal;
	}

	void GameOver(){
		for(int n = 0;n<maxBalls;n++){
					ball[n].SetActive(false);
		}
	}

	/// <summary>
	/// A timeScale of 0 freezes Time.deltaTime-based motion and WaitForSeconds for every script,
	/// not only this one.
	/// </summary>
	public void Pause(){
		Time.timeScale = 0;

	}

	public void PauseExit(){
		Time.timeScale = 1;
	}




	/// <summary>
	/// Restores timeScale first, so stopping during a pause does not leave the game frozen.
	/// </summary>
	public void GameStop(){
		Time.timeScale = 1;
		GameOver();
	}
	

	// Update is called once per frame
	void Update () {
	
		if(playing == true){

			switch(stato){
	
				//Rileva area di gioco
				case -10 :

				// The inset by the ball radius keeps every random target far enough from the
				// corner bounds for a ball of that radius.
				xMin = toolz.downLeft.position.x + raggioBall;
				xMax = toolz.upRight.position.x - raggioBall;
				yMin = toolz.downLeft.position.y + raggioBall;
				yMax = toolz.upRight.position.y - raggioBall;


				playing = false;
				
				Debug.Log ("assegna limiti ok");

				
			stato = 0;

				break;


			case 0:
				break;
		
		//Ancora target
			case 100:
				avanzamento = 0;
				
				for(int n = 0;n<maxBalls;n++){
					AssegnaMeta(n);
				}
				stato = 200;
				break;

			case 200:

				if(avanzamento < 1){
					PosizionaBalls();
					// Speed eases in and out: with speed 2, speedOperativa is 0.2 at avanzamento
					// 0, peaks at 1.2 at 0.5 and falls back toward 0.2 near 1.
					if(avanzamento < 0.5){ 
						speedOperativa = (speed* avanzamento )+ (speed * 0.1f) ;
					}else{
						speedOperativa = (speed*(0.5f - (avanzamento - 0.5f) )) + (speed * 0.1f) ;
					}

					// Scaling by Time.deltaTime makes the trip take the same time at any frame
					// rate.
					avanzamento = avanzamento + (Time.deltaTime * speedOperativa);
			

				}else{
					// Clamping to 1 snaps every ball exactly onto its target, and the next leg
					// then starts from those positions.
					avanzamento = 1;
					PosizionaBalls();
					stato = 100;
				}

				PosizionaBalls();
				break;



		
		}

	
	}
}

	/// <summary>
	/// Places each ball on the straight line from startPoint to endPoint at the fraction
	/// avanzamento.
	/// </summary>
	void PosizionaBalls(){
		for(int n = 0;n<maxBalls;n++){
					
			ball[n].transform.position = Vector3.Lerp(startPoint[n], endPoint[n], avanzamento);

		}


	}


	void AssegnaMeta( int id){

		Vector3 meta = new Vector3(

			Random.Range(xMin, xMax), 
			Random.Range(yMin, yMax), 
			zPiano);


		// Each leg starts at the ball's current position, so consecutive legs join without a jump.
		startPoint[id] = ball[id].transform.position;
		endPoint[id] = meta;



	}
}
