using UnityEngine;

/// <summary>
/// Shared tools of every scene: GUI anchors, nickname, audio, log, top-ten chart with webcam
/// photo, sign-in, ads and leaderboard.
/// </summary>
public class sc_tools : MonoBehaviour {

	// ancore della GUI, messe da TalrovikGui; noPos resta dov'è (PlaceUI: "mostra sul posto")
	public Transform center;
	public Transform centerUp;
	public Transform centerDown;
	public Transform upLeft;
	public Transform upRight;
	public Transform downLeft;
	public Transform downRight;
	public Transform noPos;
	public Camera cameraGui;

	public string nickname = "";
	public bool nicknameReady;
	public bool sfxOn = true;

	public bool isInTopTen;
	public bool camReady;
	public bool FacebookLogged;
	public int partiteGiocate;

	private WebCamTexture webcam;
	private sc_state_machine chart;
	private int riga; // riga del giocatore nella classifica

	void Awake () {
		TalrovikGui();
	}

	// Use this for initialization
	void Start () {
		if (WebCamTexture.devices.Length > 0) {
			webcam = new WebCamTexture();
			webcam.Play();
		}
		camReady = webcam != null && webcam.isPlaying;
	}

	#region gui
	/// <summary>
	/// Lays the seven anchors at the centre, edge middles and corners of cameraGui's view for the
	/// screen's current aspect; each anchor keeps its own z.
	/// </summary>
	public void TalrovikGui () {
		float halfH = cameraGui.orthographicSize;
		float halfW = halfH * Screen.width / Screen.height;
		Vector3 c = cameraGui.transform.position;

		Piazza(center, c, 0f, 0f);
		Piazza(centerUp, c, 0f, halfH);
		Piazza(centerDown, c, 0f, -halfH);
		Piazza(upLeft, c, -halfW, halfH);
		Piazza(upRight, c, halfW, halfH);
		Piazza(downLeft, c, -halfW, -halfH);
		Piazza(downRight, c, halfW, -halfH);
	}

	private void Piazza (Transform ancora, Vector3 c, float dx, float dy) {
		ancora.position = new Vector3(c.x + dx, c.y + dy, ancora.position.z);
	}
	#endregion

	#region audio e log
	public void ToggleAudio () {
		AudioListener.pause = !AudioListener.pause;
	}

	public void Spia (string testo) {
		Debug.Log(testo);
	}

	public string InfoString () {
		return Application.platform + " " + Screen.width + "x" + Screen.height + " " + nickname;
	}
	#endregion

	#region classifica
	/// <summary>
	/// Counts a finished game and enters the points into the top ten of the scene's
	/// sc_state_machine (highest first), shifting the lower rows and their photos down one.
	/// </summary>
	public void ScoreInChart (int points) {
		partiteGiocate += 1;
		chart = GameObject.Find("_state_machine").GetComponent<sc_state_machine>();

		riga = chart.classificaPunti.Length - 1;
		isInTopTen = points > chart.classificaPunti[riga];
		if (!isInTopTen) {
			return;
		}

		// l'ultima riga cade, quelle sotto il nuovo punteggio scendono di una
		while (riga > 0 && points > chart.classificaPunti[riga - 1]) {
			chart.classificaPunti[riga] = chart.classificaPunti[riga - 1];
			chart.materialScore[riga] = chart.materialScore[riga - 1];
			riga -= 1;
		}
		chart.classificaPunti[riga] = points;
		// la riga nuova parte senza foto, finché WebcamSnapshotChart non gliene dà una
		chart.materialScore[riga] = new Material(chart.materialScore[riga]);
		chart.materialScore[riga].mainTexture = null;
	}

	public void ChartBoardRefresh () {
		FindObjectOfType<sc_chart_manager_taptre>().UpdateChart();
	}

	/// <summary>
	/// The webcam's current picture becomes the photo of the player's chart row.
	/// </summary>
	public void WebcamSnapshotChart () {
		if (!(camReady && isInTopTen)) {
			return;
		}
		Texture2D foto = new Texture2D(webcam.width, webcam.height);
		foto.SetPixels(webcam.GetPixels());
		foto.Apply();
		chart.materialScore[riga].mainTexture = foto;
	}
	#endregion

	#region servizi
	public void CallFBInit () {
		FB.Init();
	}

	public void CallFBLogin () {
		FacebookLogged = FB.Login();
	}

	public void ShowInterstizial () {
		Ads.ShowInterstitial();
	}

	public void ShowBanner () {
		Ads.ShowBanner();
	}

	public void HideBanner () {
		Ads.HideBanner();
	}

	public void ShowMoreGames () {
		Ads.ShowMoreGames();
	}

	public void ShowGameCenter () {
		Social.ShowLeaderboardUI();
	}
	#endregion
}
