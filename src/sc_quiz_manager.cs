/*
 * Runs the quiz that powers the car. Start reads the "quiz" text resource, one tab-separated
 * question per line, and AttivaDomanda shows a random question with the correct answer in a random
 * numbered slot. Update reads the key pressed and compares it with that slot's number. A right
 * answer calls Boost on the sc_mainframe_best_lap_dob on this same GameObject, for parametroSpinta
 * times the seconds left; a wrong answer or a timeout only plays a sound. Either way the next
 * question starts and its timer restarts.
 */
using UnityEngine;

public class sc_quiz_manager : MonoBehaviour
{
	//==================================setup
	public float tempoMaxRisposta;    // 10.0
	public float tempoTrascorso;
	private float tempoStartDomanda;
	/// <summary>
	/// Seconds of boost per second left: with 10 and 3.5 seconds left, the boost lasts 35 seconds.
	/// </summary>
	public float parametroSpinta;     // 10 .. diventa un boost da inserire in fixedupdate di mainframe .. che wow
	public float spinta;
	public bool rivelaRispostaEsatta;
	
	private int numeroDomande;
	public string[] domande;    // txt
	public string[] risposteEsatte;   // txt
	public string[] risposteSbagliate;   // txt
	public bool[] giaFatte;
	public bool inAttesaRisposta;
	public bool rispostaPronta;  // per la fixedupdatina random quando la pronti e basta
	public bool rispostaDataEsatta;
	private int idDomandaRandom;  // che domanda facciamo.
	private int idRispostaEsatta;
	public string stringaDomandaInterfaccia;
	public GameObject domandaMesh;
	public GameObject tempoRimastoMesh;
	
	public AudioClip giustoSound;
	public AudioClip sbagliatoSound;
	private int maxProposte;
	public string esattoString;
	public string premuto;
	private string tempoRimastoString;
	void Start()
	{
		
		TextAsset Txt = (TextAsset)Resources.Load("quiz", typeof(TextAsset));  // unity di merda
		string Script= Txt.text;
		Debug.Log("******* "+Script);
		// Each line is one question; empty lines, such as the one after a trailing newline, are
		// skipped.
		string[] linee = Script.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);

		numeroDomande = linee.Length;
		domande = new string[numeroDomande];
		risposteEsatte = new string[numeroDomande];
		risposteSbagliate = new string[numeroDomande];
		
		for (int n = 0; n < linee.Length; n++)
		{	
			// Line layout: question, two correct variants (the second may be empty), then wrong
			// answers; a line with fewer than four fields makes the indexing below throw.
			string[] pezzi = linee[n].Split('\t');
			domande[n] = pezzi[0];
			risposteEsatte[n] = pezzi[1]+'\t'+pezzi[2];
			risposteSbagliate[n]=pezzi[3];
			for(int k = 4; k < pezzi.Length; k++)
			{
				risposteSbagliate[n] =  risposteSbagliate[n]+'\t'+pezzi[k];
			}
		}
		
		
		AttivaDomanda();
	}
	
	public void AttivaDomanda()
	{	
		tempoStartDomanda = Time.time;
		inAttesaRisposta = true;
		int risp = 0; //sbagliata
		// Questions are drawn independently, so one can repeat right away.
		idDomandaRandom = Random.Range(0, numeroDomande);
		string[] sp = risposteSbagliate[idDomandaRandom].Split('\t');
		string[] ee = risposteEsatte[idDomandaRandom].Split('\t');
		
		// Shown slots are maxProposte + 1, at most 4. Wrong answer n fills slot n, so the one at
		// the correct slot's index is skipped: with 3 wrong answers and the correct one in slot 2,
		// the list shows sp[0], the correct answer, sp[2].
		if(sp.Length>4) maxProposte = 3;
		else maxProposte = sp.Length - 1;
		// Upper bound is exclusive, so maxProposte + 1 covers every shown slot.
		idRispostaEsatta = Random.Range(0, maxProposte + 1);
		// stringa domanda per interfaccia
		stringaDomandaInterfaccia = domande[idDomandaRandom]+"\n\n";
		for(int n = 0; n < maxProposte + 1; n++)
		{
			if(n!= idRispostaEsatta)
			{
				stringaDomandaInterfaccia = stringaDomandaInterfaccia + (n+1).ToString()+". "+sp[n]+"\n";
			}
			else
			{
				// An empty second variant means only the first correct wording is ever shown.
				if(ee[1]!=string.Empty)
				{
					risp = Random.Range(0,2);
				}
				else
				{
					risp = 0;
				}
				stringaDomandaInterfaccia = stringaDomandaInterfaccia + (n+1).ToString()+". "+ee[risp]+"\n";
			}
		}
		// stringa ids risposte
		domandaMesh.GetComponent<tk2dTextMesh>().text = stringaDomandaInterfaccia;		
		tempoStartDomanda = Time.time;
		// Slot number as a single digit, compared with the characters typed this frame.
		esattoString = (idRispostaEsatta + 1).ToString();
	}
	
	void Update()
	{
		tempoTrascorso = Time.time - tempoStartDomanda;
		// Rounds up to hundredths: 3.4567 seconds left becomes 345.67, then 346, and shows as
		// 3.46.
		tempoRimastoString = (Mathf.Ceil((tempoMaxRisposta-tempoTrascorso)*100)/100).ToString();
		tempoRimastoMesh.GetComponent<tk2dTextMesh>().text = tempoRimastoString;
		if(tempoTrascorso < tempoMaxRisposta)
		{
			if(inAttesaRisposta)
			{
				premuto = Input.inputString;
				if(premuto != string.Empty)
				{
					if(premuto == esattoString)
					{
						GiustoProcedura();
					}
					else
					{
						SbagliatoProcedura();
					}				
					premuto = string.Empty;
				}
			}
		}
		else
		{
			// A timeout counts as a wrong answer; AttivaDomanda resets the start time, so this
			// fires once per question.
			SbagliatoProcedura();
		}
	}	
	
	void GiustoProcedura()
	{
		spinta = parametroSpinta*(tempoMaxRisposta-tempoTrascorso);
		gameObject.GetComponent<sc_mainframe_best_lap_dob>().Boost(spinta);
		audio.clip = giustoSound;
		audio.Play();		
		AttivaDomanda();
	}
	
	void SbagliatoProcedura()
	{
		audio.clip = sbagliatoSound;
		audio.Play();		
		AttivaDomanda();
	}
}
