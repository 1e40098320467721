using UnityEngine;

public class sc_button_accelleratore : MonoBehaviour
{
	public Camera cam;

	private Ray ray;
	private RaycastHit hit;

	private Vector3 initialScale;

	public bool accellera;

	void Start ()
	{
		initialScale = transform.localScale; //inizializzo a grandezza normale il bottone
		accellera = false;
	}

	//controlla se il mouse è sopra il bottone, nel caso lo evidenzia e accellera
	void FixedUpdate ()
	{
		// Polled in FixedUpdate, which stops while Time.timeScale is 0, so accellera keeps its
		// value during a pause.
		if (Input.GetMouseButton(0))
		{
			ray = cam.ScreenPointToRay(Input.mousePosition); //cam è la camera menu
			// If the ray hits nothing, scale and accellera keep their previous values.
			if (Physics.Raycast(ray.origin, ray.direction * 100, out hit)) 
			{
				if(hit.transform == transform)
				{
					transform.localScale = initialScale*1.2f;
					accellera = true;
				}
				else
				{
					transform.localScale = initialScale;
					accellera = false;
				}
			}
		}
		
		else if(transform.localScale != initialScale) //mette a posto il bottone se le dimensioni non sono normali
		{
			transform.localScale = initialScale;
			accellera = false;
		}

	}
}
