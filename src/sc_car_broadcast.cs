using UnityEngine;
using System.Collections;

/// <summary>
/// The race record of one car (laps, times, nickname). The car sits under the race controller,
/// which ranks only its children.
/// </summary>
public class sc_car_broadcast : Photon.MonoBehaviour
{
	public int giri;
	public double totalTimeLaps;
	// 88888 finché non finisce il primo giro: riga vuota nei listoni, ultimo in classifica
	public double lastLap = 88888;
	public double bestLap = 88888;
	public string nickname;
	public bool justBeep;	// lo consuma il listone
	public bool local;

	void Start()
	{
		local = photonView.isMine;
		if(GetComponent<sc_car>().bot)
			nickname = "bot " + Random.Range(1, 100);
		else
			nickname = GameObject.Find("ztools").GetComponent<sc_tools>().nickname;
		// sc_totem_bestlap.CheckIn conta solo i suoi figli
		transform.parent = FindObjectOfType<sc_totem_bestlap>().transform;
	}

	public void RegistraGiro(double giro)
	{
		giri += 1;
		totalTimeLaps += giro;
		lastLap = giro;
		if(giro < bestLap)
			bestLap = giro;
		justBeep = true;
		Trasmetti();
	}

	// The Photon stand-in has no other client, so the record goes straight to the race controller.
	public void Trasmetti()
	{
		transform.parent.GetComponent<sc_totem_bestlap>().ChartRefresh();
	}

	public void SpegniMotore()
	{
		sc_car carS = GetComponent<sc_car>();
		carS.speed = 0;
		carS.enabled = false;
	}

	public void AccendiMotore()
	{
		GetComponent<sc_car>().enabled = true;
	}

	// In griglia i giri delle prove non contano: la gara riparte da zero.
	public void PosizionaInGriglia(Transform posto)
	{
		transform.position = posto.position;
		transform.rotation = posto.rotation;
		giri = 0;
		totalTimeLaps = 0;
		GetComponent<sc_car>().InGriglia();
	}
}
