/*
 * Fills one leaderboard row from a broadcast car: nickname, lap count, lap times and profile
 * picture. Start looks up the text meshes, and the two refresh methods differ only in the last
 * columns. The qualifying refresh shows the last lap, leaves the best-lap column blank and puts
 * the best lap in the total column, while the race refresh shows last lap, best lap and total
 * time. A lastLap of 88888 hides the picture and blanks every column.
 */
using UnityEngine;

public class sc_manager_listoni_bestlap : MonoBehaviour
{
	public GameObject nicknameMesh;
	public GameObject giriMesh;
	public GameObject lastlapMesh;
	public GameObject bestlapMesh;
	public GameObject totalTimeLapsMesh;
	public GameObject listoFlash;
	public GameObject FB_foto;
	
	private tk2dTextMesh nicknameS;
	private tk2dTextMesh giriS;
	private tk2dTextMesh lastlapS;
	private tk2dTextMesh bestlapS;
	private tk2dTextMesh totalTimeLapsS;
	
	void Start()
	{
		nicknameS=nicknameMesh.GetComponent<tk2dTextMesh>();
		giriS = giriMesh.GetComponent<tk2dTextMesh>();
		lastlapS = lastlapMesh.GetComponent<tk2dTextMesh>();
		bestlapS = bestlapMesh.GetComponent<tk2dTextMesh>();
		totalTimeLapsS = totalTimeLapsMesh.GetComponent<tk2dTextMesh>();
	}

	public void RefreshTextQualifiche(sc_car_broadcast car)
	{
		
		if(car.lastLap != 88888)  // gli HO messi definiti io come questo valore in last lap, vedi sotto, nullo cscx
		{
			FB_foto.SetActive(true);
			FB_foto.renderer.material.mainTexture = car.GetComponent<sc_FB_texture>().FB_foto;
			nicknameS.text = car.nickname;
			giriS.text = car.giri.ToString();
			lastlapS.text = (Mathf.Round((float)(car.lastLap*100))/100).ToString();
			bestlapS.text = "";
			// In qualifying, the best lap goes in the total-time column.
			totalTimeLapsS.text = (Mathf.Round((float)(car.bestLap*100))/100).ToString();
			// The car's justBeep flag is cleared here, so the flash and sound play once per beep,
			// not on every refresh.
			if(car.justBeep)
			{
				listoFlash.SetActive(true);
				car.justBeep = false;
				audio.Play();
			}
		}
		else
		{
			FB_foto.SetActive(false);
			nicknameS.text = string.Empty;
			giriS.text = string.Empty;
			lastlapS.text = string.Empty;
			bestlapS.text = string.Empty;
			totalTimeLapsS.text = string.Empty;
		}
	}
	
	public void RefreshTextGara(sc_car_broadcast car)
	{
		
		if(car.lastLap != 88888)  // gli HO messi definiti io come questo valore in last lap, vedi sotto, nullo cscx
		{
			FB_foto.SetActive(true);
			FB_foto.renderer.material.mainTexture = car.GetComponent<sc_FB_texture>().FB_foto;
			nicknameS.text = car.nickname;
			giriS.text = car.giri.ToString();
			lastlapS.text = (Mathf.Round((float)(car.lastLap*100))/100).ToString();
			bestlapS.text = (Mathf.Round((float)(car.bestLap*100))/100).ToString();
			totalTimeLapsS.text = (Mathf.Round((float)(car.totalTimeLaps*100))/100).ToString();
			if(car.justBeep)
			{
				listoFlash.SetActive(true);
				car.justBeep = false;
				audio.Play();
			}
		}
		else
		{
			FB_foto.SetActive(false);
			nicknameS.text = string.Empty;
			giriS.text = string.Empty;
			lastlapS.text = string.Empty;
			bestlapS.text = string.Empty;
			totalTimeLapsS.text = string.Empty;
		}
	}
}
