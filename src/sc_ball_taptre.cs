/*
 * Shows a ball's one-based number on the TextMesh of its numero object, and logs each trigger
 * collider that enters it.
 */
using UnityEngine;

public class sc_ball_taptre : MonoBehaviour {

	// Use this for initialization
	void Start () {

        numeroTextS = numero.GetComponent<TextMesh>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public int id;

    public float scale;

    public GameObject numero;
    private TextMesh numeroTextS;

    public Vector2 nextTargetPoint;

    public void Setup ()
    {

        numeroTextS = numero.GetComponent<TextMesh>();
        // The displayed number is id plus one, so an id of 0 shows as "1".
        numeroTextS.text = (id+1).ToString();

    }
    
    public void Reset()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("collisione con : "+other.ToString());
    }
}
