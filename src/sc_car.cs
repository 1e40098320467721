using UnityEngine;
using System.Collections;

/// <summary>
/// One car, player's or bot: runs round the closed track made of SplineRoot's children, in order,
/// and times its laps. The engine on/off is the component's enabled flag.
/// </summary>
public class sc_car : MonoBehaviour
{
	public GameObject SplineRoot;
	public bool bot;		// segnato sul prefab del bot
	public float powerMax;
	public float power;		// del player: la mette il mainframe ogni FixedUpdate
	public float speed;
	public float currentLap;
	public float lastLap;
	public float bestLap;	// 0 = nessun giro ancora
	public float kmTotali;
	public bool finitoGiro;	// lo pulisce il mainframe
	//
	private Transform[] punti;
	private int prossimo;
	private bool partito;

	void Start()
	{
		punti = new Transform[SplineRoot.transform.childCount];
		for (int n = 0; n < punti.Length; n++)
		{
			punti[n] = SplineRoot.transform.GetChild(n);
		}
		// Bot-style power before any lap is finished.
		if(bot)
			power = 180f;
	}

	void FixedUpdate()
	{
		// speed follows power: rises with it, falls without it.
		speed = speed + (power - speed) * Time.deltaTime;
		currentLap += Time.deltaTime;
		// km/h to metres in this step; what is left past a reached point carries on to the next one.
		float passo = speed / 3.6f * Time.deltaTime;
		kmTotali += passo / 1000;
		while (passo > 0)
		{
			float distanza = Vector3.Distance(transform.position, punti[prossimo].position);
			if(passo < distanza)
			{
				transform.position = Vector3.MoveTowards(transform.position, punti[prossimo].position, passo);
				passo = 0;
			}
			else
			{
				transform.position = punti[prossimo].position;
				passo = passo - distanza;
				PuntoRaggiunto();
			}
		}
	}

	// The first time at point 0 only starts the lap; every later time ends one.
	private void PuntoRaggiunto()
	{
		if(prossimo == 0)
		{
			if(partito)
			{
				lastLap = currentLap;
				if(bestLap == 0 || lastLap < bestLap)
					bestLap = lastLap;
				finitoGiro = true;
				if(bot)
				{
					power = Random.Range(120f, 350f);
					if(power > powerMax)
						power = powerMax;
				}
				currentLap = 0;
				GetComponent<sc_car_broadcast>().RegistraGiro(lastLap);
			}
			else
			{
				partito = true;
				currentLap = 0;
			}
		}
		prossimo = (prossimo + 1) % punti.Length;
	}

	// On the grid: the next pass of point 0 starts a lap afresh.
	public void InGriglia()
	{
		prossimo = 0;
		partito = false;
	}

	// Sends this car's record to a player who has just joined.
	public void AggiornaNuovo()
	{
		GetComponent<sc_car_broadcast>().Trasmetti();
	}
}
