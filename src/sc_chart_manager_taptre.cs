/*
 * Builds a ranked score chart. Awake spawns one rulerScore row per slot in buttons, stacks the
 * rows down the menu panel and numbers them, then UpdateChart fills each row's points and photo
 * from the sc_state_machine on stateMachine. On each frame with exactly one touch, a raycast marks
 * the row that was hit as pressed and clears the flag on every other row. UpdateChart is public so
 * the chart can be refreshed after scores change, and it relies on Awake having named the rows
 * "ruler_N".
 */
using UnityEngine;
using System.Collections;

public class sc_chart_manager_taptre : MonoBehaviour {

	public GameObject stateMachine;
	public GameObject[] buttons;
	public GameObject rulerScore;
	public GameObject menuPannello;
	private Ray ray;

	public float altezza;

	private int n;
	public bool pressed;

	private Vector3[] buttonsInitialScale;
	private Bounds menuBound;

	
	// Use this for initialization
	void Awake () {
		
		buttonsInitialScale = new Vector3[buttons.Length];
		menuBound = menuPannello.renderer.bounds;
		
		// Rows are evenly spaced: for a panel 4 high with 3 slots, divisore is 4/4 = 1, so the
		// rows land at pp.y+1, pp.y and pp.y-1, leaving equal gaps at both ends.
		float divisore = menuBound.size.y / (buttons.Length+1);
		float scala = 0;
		Vector3 pp = menuPannello.transform.position;

		
		for(n = 1; n<buttons.Length+1; n++){

			scala = scala + divisore;
			GameObject riga = Instantiate(rulerScore, new Vector3(pp.x, pp.y + menuBound.extents.y - scala, pp.z), Quaternion.identity) as GameObject;

			riga.name = "ruler_"+n.ToString();
			// The inspector contents of buttons are replaced by the spawned rows; only its length
			// is used, as the slot count.
			buttons[n-1] = riga; 

			// The rulerScore prefab must contain the child path "pru/p_posizione"; the labels read
			// "1.", "2.", and so on.
			GameObject.Find("ruler_"+n.ToString()+"/pru/p_posizione").GetComponent<TextMesh>().text = n.ToString() + "."; 

			buttons[n-1].transform.parent = transform;
			buttonsInitialScale[n-1] = buttons[n-1].transform.localScale;
		}
		
		// From here on, menuBound and altezza describe this object's own renderer, not the panel.
		menuBound = gameObject.renderer.bounds;
		altezza = renderer.bounds.size.y;
		UpdateChart();
		
	}

	void Update(){
		 

		// With zero touches or with several touches, the pressed flags are left as they were.
		if(Input.touchCount == 1){
		 	ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
						
			Debug.DrawLine (ray.origin, (ray.direction * 100));
			
			RaycastHit hitInfo;
			// The second argument is a direction, so multiplying it by 100 does not limit the
			// distance; this overload casts without a distance limit.
			if (Physics.Raycast (ray.origin, ray.direction * 100, out hitInfo)) {
				n = 0;

			while(n < buttons.Length){
					// Every row is reset on each touched frame, so at most one row is flagged
					// pressed at a time.
					if(buttons[n].transform == hitInfo.transform){
						buttons[n].GetComponent<sc_button_pressed>().pressed = true;  
					}else{
						buttons[n].GetComponent<sc_button_pressed>().pressed = false;
					}
			n++;
			}							
							
			}else{
				n = 0;

				while(n < buttons.Length){
					
					buttons[n].GetComponent<sc_button_pressed>().pressed = false;
						
					n++;
			}

			
			}
		}
	}

	/// <summary>
	/// Sets o to 1.2 times the scale v; Sbump puts it back to v after 0.1 s.
	/// </summary>
	void Bump(GameObject o, Vector3 v){
				
		o.transform.localScale = v*1.2f;

	}
	
	
		IEnumerator Sbump(GameObject o, Vector3 v){ 
		yield return new WaitForSeconds (0.1f);
		o.transform.localScale = v;
		
	}
	

	public void UpdateChart(){
		

		for(n = 1; n<buttons.Length+1; n++){
			// Row n-1 reads classificaPunti[n-1] and materialScore[n-1], so both arrays need at
			// least as many entries as buttons.
			GameObject.Find(buttons[n-1].name+"/pru/p_punti").GetComponent<TextMesh>().text = ("* "+stateMachine.GetComponent<sc_state_machine>().classificaPunti[n-1].ToString());
			GameObject.Find(buttons[n-1].name+"/zin_photo/Photo").renderer.material = stateMachine.GetComponent<sc_state_machine>().materialScore[n-1];
		}

		
		
	}
}
