using UnityEngine;
using System.Collections;

// LE LUCI DEL SEMAFORO
public class sc_semaforo : MonoBehaviour
{
	
	public bool via;
	//==================================setup semaforo
	public GameObject[] rossi;  // luci rosse
	public GameObject[] verdi;  // luci verdi
	public float tempoTraRossi;  // 1.2
	public float tempoTraRossiEVerdi;  // .7
	public float tempoTraVerdi;  // .  2
	public float tempoSemaforoSparisce;
	public Material rossoSpento;
	public Material rossoAcceso;
	public Material verdeSpento;
	public Material verdeAcceso;
	public AudioClip horn1;
	public AudioClip horn2;
	//==========================setup di sistema
	private bool partito;
	
	//==================================setup ufo del semaforo
	
	public bool partenza;
	public GameObject cameraSemaforo;
		
	void Start()
	{
		cameraSemaforo.SetActive(false);
	}

	void Update()
	{
		// partito makes the light sequence run once per race; its end readies the lights for the next.
		if(via & !partito)
		{
			StartSemaforo();
			partito = true;
		}		
	}	
	public void StartSemaforo()
	{
		StartCoroutine(IStartSemaforo());
	}
	
	IEnumerator IStartSemaforo()
	{
		cameraSemaforo.SetActive(true);
		audio.clip = horn1;
		Debug.Log("++++++++++++++ semaforo partito");
		for(int n=0; n < rossi.Length;n++)
		{			
			audio.Play();
			rossi[n].renderer.material = rossoAcceso;
			// No wait after the last red, so only tempoTraRossiEVerdi separates it from the
			// greens.
			if(n!=rossi.Length-1)
				yield return new WaitForSeconds(tempoTraRossi);
		}
		yield return new WaitForSeconds(tempoTraRossiEVerdi);
		// tolgo rossi
		
		for(int n=0; n < rossi.Length;n++)
		{
			rossi[n].renderer.material = rossoSpento;
		}
		// parte verde
		for(int n=0; n < verdi.Length;n++)
		{			
			audio.clip = horn2;
			audio.Play();
			verdi[n].renderer.material = verdeAcceso;
		}
		// Race start signal, raised when greens light, before the lights are hidden.
		partenza = true;  // <<<<<<<<<<<<<<<<   P A R T E N Z A
		
		Debug.Log("+++++++++++++++++++++   sc_semaforo partenza");

		yield return new WaitForSeconds(tempoSemaforoSparisce);
		cameraSemaforo.SetActive(false);
		// spengo verdi
		for(int n=0; n < verdi.Length;n++)
		{
			verdi[n].renderer.material = verdeSpento;
		}
		via = partito = partenza = false;
	}
}
