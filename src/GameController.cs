/*
 * Runs one play session of an endless riding game: it spawns the chosen motor, keeps adding random
 * platforms ahead, counts coins, power-ups, jumps and tricks, and tracks up to three stored
 * missions. Update drives a state machine over gameStatu: Go runs the course, Pause and Continue
 * run a resume countdown, and Continue also runs a five-second timer that ends the run as Failed.
 * Pickups and other components call the public methods, which update counters and mark a mission
 * done in PlayerPrefs the first time its target is reached. Continuing costs a growing number of
 * drums or a rewarded ad, and a gift won on a platform can be opened after the run for a random
 * reward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement; // SceneManager kütüphanesi
using UnityEngine.Advertisements; // ADVERTISEMENTS kütüphanesi

public class GameController : MonoBehaviour {

	public enum GameStatu{ Go,
		Pause,
		Continue,
		Failed}
	/// <summary>
	/// Only Go spawns platforms and runs power-up timers; Failed is the only state in which
	/// Update's gift-tap branch can run, since the other three states are handled first.
	/// </summary>
	public GameStatu gameStatu ;

	public GameObject[] motors;
	public GameObject[] platforms;

	/// <summary>
	/// As used in this class, index 0 is the in-run screen, 1 the continue screen, 2 the failed
	/// screen, 3 the gift screen and 4 the pause screen.
	/// </summary>
	public GameObject[] screens;
	public Controller motorController;
	/// <summary>
	/// Tip of the spawned track; SpawnPlatform measures from it and replaces it with each new
	/// platform, so it must be set before the first Update.
	/// </summary>
	public GameObject lastPlatform;

	public GameObject magnetPrefab;
	public GameObject x2coinPrefab;
	public GameObject coinPrefab;

	public GameObject trickCompAnim;

	public Image mExtraBgImg;
	public Image mExtraImg;

	public Image cExtraBgImg;
	public Image cExtraImg;

	public Image continueTimerImg;

	public Text coinText;
	public Text scoreText;
	public Text cdtimerText;
	public Text drumText;


	public bool magnet;
	public bool x2coin;

	public float magnetTimer;
	public float x2CoinTimer;

	public bool continueGame;
	/// <summary>
	/// Counts down from 5 while the continue screen waits; reaching 0 fails the run.
	/// </summary>
	public float continueTimer;

	public bool cdReduce;
	/// <summary>
	/// Resume countdown that starts at 4 and is shown as its integer part, so the player sees 3, 2,
	/// 1.
	/// </summary>
	public float cdTimer;

	GameObject currentMotor;


	public GameObject bgMusicPrefab;
	GameObject bgMusic;

	Ray ray;
	RaycastHit hit;

	GoogleMobileAds.Api.InterstitialAd interstitial;

	/// <summary>
	/// Mission targets parsed by GetMissions; 0 means no active mission of that kind, and each is
	/// reset to 0 once its mission is marked done.
	/// </summary>
	int collectCoin ;
	int collectMagnet;
	int collectx2Coin;
	int collectTrick;
	int collectJump;
	int collectRun;
	int collectDrum;
	int useDrum;

	/// <summary>
	/// Per-run progress counters compared against the targets above.
	/// </summary>
	int coinCount;
	/// <summary>
	/// Part of coinCount already added to the stored money by ShowContinue.
	/// </summary>
	int savedCoinCount;
	int magnetCount;
	int x2coinCount;
	int trickCount;
	int jumpCount;
	int coinCount2;
	int drumCount;
	int useDrumCount;

	/// <summary>
	/// Drums charged by the next ContinueBtn; grows by one after each paid continue.
	/// </summary>
	int reduceDrumCount;

	/// <summary>
	/// Mission strings such as "coin50"; the name copies are cut to their number during parsing,
	/// while the Info copies keep the full string for use as the PlayerPrefs completion key.
	/// </summary>
	string m0name ;
	string m1name;
	string m2name;

	string m0Info ;
	string m1Info ;
	string m2Info ;

	// GIFT
	bool gift;

	public string rewardType;

	public string userName;
	public string userScore;
	public Texture2D userTexture;


	void Start(){

		gameStatu = GameStatu.Go;
		magnet = true;
		// The stored index picks the motor prefab; a missing key reads as 0, the first motor.
		currentMotor = Instantiate (motors [PlayerPrefs.GetInt ("currentMotor")], Vector3.zero, Quaternion.identity);
		motorController = currentMotor.GetComponent<Controller> ();
		// The camera-follow script on this object tracks the new motor, which is why SpawnPlatform
		// can measure distance from this object's own position.
		GetComponent<SmoothFollowCSharp> ().SetPlayer (currentMotor.transform);
		coinCount = 0;
		cdTimer = 4;
		magnet = false;
		x2coin = false;
		cdReduce = false;
		continueGame = false;
		gift = false;
		reduceDrumCount = 1;
		OpenScreen (0);

		GameObject canvas = GameObject.Find ("Canvas");
		// The trick animation is fetched by child position under the Canvas, so reordering that
		// hierarchy changes which object this grabs.
		trickCompAnim = canvas.transform.GetChild (0).GetChild (10).gameObject;

		SetExtraIcon (false, mExtraBgImg, mExtraImg);
		SetExtraIcon (false, cExtraBgImg, cExtraImg);

		// Child 11 of the in-run screen is the mission banner, hidden until a mission is
		// completed.
		screens [0].transform.GetChild(11).gameObject.SetActive(false);

		drumText.text =  PlayerPrefs.GetInt ("getDrum").ToString();
		GetMissions ();

		// MUSIC ////
		bgMusic = GameObject.Find ("BgMusic(Clone)");
		// The music object survives scene loads, so a restart finds the existing clone instead of
		// creating a second player.
		if (bgMusic == null) {
			bgMusic = Instantiate (bgMusicPrefab, Vector3.zero, Quaternion.identity);
			DontDestroyOnLoad (bgMusic);
		} else {

			DontDestroyOnLoad (bgMusic);
		}
		// Sound settings run after bgMusic is assigned, because CheckSound compares every source
		// against its name.
		CheckMusic ();
		CheckSound ();
		RequestInterstitial ();
	}
	private void RequestInterstitial()
	{
		// With no network the ad is never requested and interstitial stays null, which the failure
		// path checks before showing it.
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			string unitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
			this.interstitial = new GoogleMobileAds.Api.InterstitialAd(unitId);  
			GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
			this.interstitial.LoadAd(request);  
		}
	}

	void CheckMusic(){
		// A stored 0, also what a missing key returns, means music is on.
		if (PlayerPrefs.GetInt ("music") == 0) {
			bgMusic.GetComponent<AudioSource> ().mute = false;
		} else {
			bgMusic.GetComponent<AudioSource> ().mute = true;
		}
	}
	void CheckSound(){

		// Every AudioSource in the scene except the music object follows the sound setting,
		// matched by object name.
		AudioSource[] sounds = FindObjectsOfType<AudioSource> ();


		if (PlayerPrefs.GetInt ("sound") == 0) {
			foreach (AudioSource sound in sounds) {
				if (sound.name != bgMusic.name)
					sound.GetComponent<AudioSource> ().mute = false;
			}

		} else {
			foreach (AudioSource sound in sounds) {
				if (sound.name != bgMusic.name) {
					sound.GetComponent<AudioSource> ().mute = true;
				}
			}

		}
	}

	void GetMissions(){
		// A missing key reads as an empty string, which the IsNullOrEmpty checks below then skip.
		if (PlayerPrefs.GetString ("m0") != null) {
			m0name = PlayerPrefs.GetString ("m0");
			m0Info = m0name;
		} else {
			m0name = null;
			m0Info = null;
		}

		if (PlayerPrefs.GetString ("m1") != null) {
			m1name = PlayerPrefs.GetString ("m1");
			m1Info = m1name;
		} else {
			m1name = null;
			m1Info = null;
		}

		if (PlayerPrefs.GetString ("m2") != null) {
			m2name = PlayerPrefs.GetString ("m2");
			m2Info = m2name;
		} else {
			m2name = null;
			m2Info = null;
		}
		print (m0name + " - " + m1name + " - " + m2name);

		// Each slot is parsed by its prefix into the matching target; for "jump15" the prefix is
		// removed and collectJump becomes 15. If two slots share a kind, the later slot's target
		// wins.
		if (!string.IsNullOrEmpty (m0name)) {
			if (m0name.StartsWith ("coin")) {
				m0name = m0name.Replace ("coin", string.Empty);
				collectCoin = int.Parse (m0name);

			} else if (m0name.StartsWith ("run")) {
				m0name = m0name.Replace ("run", string.Empty);
				collectRun = int.Parse (m0name);

			} else if (m0name.StartsWith ("jump")) {
				m0name = m0name.Replace ("jump", string.Empty);
				collectJump = int.Parse (m0name);

			} else if (m0name.StartsWith ("trick")) {
				m0name = m0name.Replace ("trick", string.Empty);
				collectTrick = int.Parse (m0name);

			} else if (m0name.StartsWith ("magnet")) {
				m0name = m0name.Replace ("magnet", string.Empty);
				collectMagnet = int.Parse (m0name);

			} else if (m0name.StartsWith ("x2coin")) {
				m0name = m0name.Replace ("x2coin", string.Empty);
				collectx2Coin = int.Parse (m0name);

			} else if (m0name.StartsWith ("drum")) {
				m0name = m0name.Replace ("drum", string.Empty);
				collectDrum = int.Parse (m0name);

			} else if (m0name.StartsWith ("usedrum")) {
				m0name = m0name.Replace ("usedrum", string.Empty);
				useDrum = int.Parse (m0name);

			}
		}

		if (!string.IsNullOrEmpty (m1name)) {
			if (m1name.StartsWith ("coin")) {
				m1name = m1name.Replace ("coin", string.Empty);
				collectCoin = int.Parse (m1name);

			} else if (m1name.StartsWith ("run")) {
				m1name = m1name.Replace ("run", string.Empty);
				collectRun = int.Parse (m1name);

			} else if (m1name.StartsWith ("jump")) {
				m1name = m1name.Replace ("jump", string.Empty);
				collectJump = int.Parse (m1name);

			} else if (m1name.StartsWith ("trick")) {
				m1name = m1name.Replace ("trick", string.Empty);
				collectTrick = int.Parse (m1name);

			} else if (m1name.StartsWith ("magnet")) {
				m1name = m1name.Replace ("magnet", string.Empty);
				collectMagnet = int.Parse (m1name);

			} else if (m1name.StartsWith ("x2coin")) {
				m1name = m1name.Replace ("x2coin", string.Empty);
				collectx2Coin = int.Parse (m1name);

			} else if (m1name.StartsWith ("drum")) {
				m1name = m1name.Replace ("drum", string.Empty);
				collectDrum = int.Parse (m1name);

			} else if (m1name.StartsWith ("usedrum")) {
				m1name = m1name.Replace ("usedrum", string.Empty);
				useDrum = int.Parse (m1name);

			}
		}

		if (!string.IsNullOrEmpty (m2name)) {
			if (m2name.StartsWith ("coin")) {
				m2name = m2name.Replace ("coin", string.Empty);
				collectCoin = int.Parse (m2name);

			} else if (m2name.StartsWith ("run")) {
				m2name = m2name.Replace ("run", string.Empty);
				collectRun = int.Parse (m2name);

			} else if (m2name.StartsWith ("jump")) {
				m2name = m2name.Replace ("jump", string.Empty);
				collectJump = int.Parse (m2name);

			} else if (m2name.StartsWith ("trick")) {
				m2name = m2name.Replace ("trick", string.Empty);
				collectTrick = int.Parse (m2name);

			} else if (m2name.StartsWith ("magnet")) {
				m2name = m2name.Replace ("magnet", string.Empty);
				collectMagnet = int.Parse (m2name);

			} else if (m2name.StartsWith ("x2coin")) {
				m2name = m2name.Replace ("x2coin", string.Empty);
				collectx2Coin = int.Parse (m2name);

			} else if (m2name.StartsWith ("drum")) {
				m2name = m2name.Replace ("drum", string.Empty);
				collectDrum = int.Parse (m2name);

			} else if (m2name.StartsWith ("usedrum")) {
				m2name = m2name.Replace ("usedrum", string.Empty);
				useDrum = int.Parse (m2name);

			}
		}

	} // end GetMissions()

	void Update(){
		// Score is the motor's forward z position, truncated; the run mission compares the same
		// value.
		if (gameStatu == GameStatu.Go) {
			SpawnPlatform ();
			scoreText.text = "" + (int)currentMotor.transform.position.z;


			if (collectRun != 0) {
				if (currentMotor.transform.position.z >= collectRun) {
					// The key is the kind plus its target, e.g. "run500", and completion is
					// recorded only once even if the mission is reached again.
					if (PlayerPrefs.GetInt ("run" + collectRun) == 0) {
						PlayerPrefs.SetInt ("run" + collectRun, 1);
						PlayerPrefs.Save ();
						collectRun = 0;
						ShowMissionsCompleted ();
					} 
				}
			}
			if (magnet) {
				if (magnetTimer > 0) {
					magnetTimer -= 1 * Time.deltaTime;
					// The icon fill shows the share of the power-up's time that is left.
					mExtraImg.fillAmount = Mathf.Clamp01 (magnetTimer / Constant.MAGNETTIME);
				} else {
					magnet = false;
					magnetTimer = 0;
					SetExtraIcon (false, mExtraBgImg, mExtraImg);

				}
			}
			if (x2coin) {
				if (x2CoinTimer > 0) {
					x2CoinTimer -= 1 * Time.deltaTime;
					cExtraImg.fillAmount = Mathf.Clamp01 (x2CoinTimer / Constant.X2COINTIME);
				} else {
					x2coin = false;
					x2CoinTimer = 0;
					SetExtraIcon (false, cExtraBgImg, cExtraImg);

				}
			}
		} else if (gameStatu == GameStatu.Continue) {

			// The fill drains from full to empty over five seconds; when it runs out the score is
			// saved, the high score raised if beaten, and the failed screen filled in.
			if (continueGame) {
				if (continueTimer > 0) {
					continueTimer -= 1 * Time.deltaTime;
					continueTimerImg.fillAmount = Mathf.Clamp01(continueTimer / 5);
				} else {
					gameStatu = GameStatu.Failed;
					OpenScreen (2);
					PlayerPrefs.SetInt ("myScore", (int)currentMotor.transform.position.z);
					PlayerPrefs.Save ();

					if (PlayerPrefs.GetInt ("hScore") < (int)currentMotor.transform.position.z) {
						PlayerPrefs.SetInt ("hScore", (int)currentMotor.transform.position.z);
						PlayerPrefs.Save ();
					}


					// UPDATE SCORE
					GameObject leaderObj = GameObject.Find("LeaderObj");
					if (leaderObj != null) {					
						// Only runs when a LeaderObj exists in the scene.
						leaderObj.GetComponent<Leader> ().SaveMyScore();
					}

					screens [2].transform.GetChild (5).GetComponent<Text> ().text = "" + (int)currentMotor.transform.position.z;
					screens [2].transform.GetChild (8).GetComponent<Text> ().text = coinCount.ToString ();
					if (this.interstitial != null && this.interstitial.IsLoaded()) {
						this.interstitial.Show ();
					}
				}
			}	
			if (cdReduce) {
				// The clamp to 1 makes the last displayed number "1" for one frame before play
				// resumes in Go. Example: 4 falls to 3.5 and shows "3", then drops below 1 and is
				// clamped to show "1".
				if (cdTimer > 1) {
					cdTimer -= 1 * Time.deltaTime;
					if (cdTimer < 1) {
						cdTimer = 1;
					}
					cdtimerText.text = "" + (int)cdTimer;

				} else {
					cdtimerText.enabled = false;
					gameStatu = GameStatu.Go;
					cdTimer = 4;
					cdReduce = false;
				}
			}
		}

		else if (gameStatu == GameStatu.Pause) {
			// Same countdown as in Continue; the game stays paused until it finishes.
			if (cdReduce) {
				if (cdTimer > 1) {
					cdTimer -= 1 * Time.deltaTime;
					if (cdTimer < 1) {
						cdTimer = 1;
					}
					cdtimerText.text = "" + (int)cdTimer;

				} else {
					cdtimerText.enabled = false;
					gameStatu = GameStatu.Go;
					cdTimer = 4;
					cdReduce = false;
				}
			}
		}

		else if (gift) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonDown (0)) {
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.name == "gift_1") {						
						gift = false;
						hit.collider.GetComponent<Animator> ().Play ("GiftOpen");
						screens [3].transform.GetChild (3).gameObject.SetActive (false);
						StartCoroutine (GiftStop (hit.collider.gameObject));								
					}
				}
			}
		}
	}

	IEnumerator GiftStop(GameObject go){
		yield return new WaitForSeconds (1);
		go.SetActive (false);
		ShowGift ();
	}

	/// <summary>
	/// Shows exactly one entry of screens and hides the rest, so an index past the end hides them
	/// all.
	/// </summary>
	void OpenScreen(int  screenID){
		for (int i = 0; i < screens.Length; i++) {
			if (i == screenID) {
				screens [i].SetActive (true);
			} else {
				screens [i].SetActive (false);
			}
		}
	}

	public void GetMagnet(){
		SetExtraIcon (true, mExtraBgImg, mExtraImg);
		magnet = true;
		// Every pickup restarts the full duration rather than adding to the time left.
		magnetTimer = Constant.MAGNETTIME;


			magnetCount++;

			if (collectMagnet != 0) {
				if (magnetCount >= collectMagnet) {
					if (PlayerPrefs.GetInt ("magnet" + collectMagnet) == 0) {
						PlayerPrefs.SetInt ("magnet" + collectMagnet, 1);
						PlayerPrefs.Save ();
						collectMagnet = 0;
						magnetCount = 0;
						ShowMissionsCompleted ();
					} 
				}
			}
	}

	public void GetX2Coin(){
		SetExtraIcon (true, cExtraBgImg, cExtraImg);
		x2coin = true;
		x2CoinTimer = Constant.X2COINTIME;

			x2coinCount++;

			if (collectx2Coin != 0) {
				if (x2coinCount >= collectx2Coin) {
					if (PlayerPrefs.GetInt ("x2coin" + collectx2Coin) == 0) {
						PlayerPrefs.SetInt ("x2coin" + collectx2Coin, 1);
						PlayerPrefs.Save ();
						collectx2Coin = 0;
						x2coinCount = 0;
						ShowMissionsCompleted ();
					} 
				}
			}
	}

	/// <summary>
	/// Hides or shows both images of a power-up indicator together.
	/// </summary>
	void SetExtraIcon(bool active, Image spriteBg,Image spriteNormal){
	
		spriteBg.enabled = active;
		spriteNormal.enabled = active;

	}

	public void AddCoin(){
		// While x2coin is active each coin counts as two, which also speeds the coin mission since
		// it compares the same total.
		if (x2coin) {
			coinCount+= 2;

		} else {
			coinCount++;
		}
		coinText.text = coinCount.ToString ();

		if (collectCoin != 0) {
			if (coinCount >= collectCoin) {
				if (PlayerPrefs.GetInt ("coin" + collectCoin) == 0) {
					PlayerPrefs.SetInt ("coin" + collectCoin, 1);
					PlayerPrefs.Save ();
					collectCoin = 0;
					ShowMissionsCompleted ();
				} 
			}
		}
	}

	public void AddDrum(){
		// Drums are stored at once, so a drum collected on this run is kept even if the run fails;
		// the drum mission counter only moves while a drum mission is active.
		PlayerPrefs.SetInt ("getDrum", (PlayerPrefs.GetInt ("getDrum") + 1));
		PlayerPrefs.Save ();
		drumText.text = PlayerPrefs.GetInt ("getDrum").ToString ();
		if (collectDrum != 0) {
			drumCount++;
			if (drumCount >= collectDrum) {
				if (PlayerPrefs.GetInt ("drum" + collectDrum) == 0) {
					PlayerPrefs.SetInt ("drum" + collectDrum, 1);
					PlayerPrefs.Save ();
					collectDrum = 0;
					drumCount = 0;
					ShowMissionsCompleted ();
				} 
			}
		}
	}

	void SpawnPlatform(){
		// Only z distance counts; a new platform is added whenever the last one's z is within 25
		// units of this object, at most one per frame.
		float distanceZ = Vector3.Distance (new Vector3(0,0,transform.position.z), new Vector3 (0, 0, lastPlatform.transform.position.z));  // uzaklık z uzunlugu 

		if (distanceZ <= 25) {
			// Integer Range excludes the upper bound, so picks are 0 to 6 and platforms needs at
			// least seven entries.
			int randomID = Random.Range (0, 7);

			GameObject platform = Instantiate (platforms [randomID], lastPlatform.transform.FindChild ("SpawnNext").transform.position, Quaternion.identity);
			// Removing "(Clone)" keeps the spawned name equal to the prefab's name.
			platform.name = platform.name.Replace ("(Clone)",string.Empty);
			int randomNumber = Random.Range (0, 100); // 0-99

			// Values 60 to 99 give a 40 percent chance that one random extra slot on the platform
			// gets an item.
			if (randomNumber >= 60) {
				Transform extras = platform.transform.FindChild ("Extras").transform;
				Transform extra = extras.transform.GetChild (Random.Range (0, extras.childCount));
				// Gives 0 to 98: 0 to 30 shows child 0, 31 to 60 child 1, 61 to 80 child 2, and 81
				// to 98 the gift in child 3, which appears only while no gift is pending.
				int randomExtra = Random.Range (0, 99);

				if (randomExtra >= 0 && randomExtra <= 30) {
					extra.transform.GetChild (0).gameObject.SetActive (true);
					Debug.Log (0);
				} else if (randomExtra >= 31 && randomExtra <= 60) {
					extra.transform.GetChild (1).gameObject.SetActive (true);
					Debug.Log (1);
				} else if (randomExtra >= 61 && randomExtra <= 80) {
					extra.transform.GetChild (2).gameObject.SetActive (true);
					Debug.Log (2);
				} else {
					Debug.Log (3);
					if (PlayerPrefs.GetInt ("getGift") == 0) {
						extra.transform.GetChild (3).gameObject.SetActive (true);
					}
				}

			} 
			lastPlatform = platform;
		} 
	}
	public void TrickCompleted(){
		trickCompAnim.SetActive (true);
		// A trick pays a flat 10 coins, not doubled by x2coin.
		coinCount += 10;
		coinText.text = coinCount.ToString ();
		trickCount++;

		if (collectTrick != 0) {
			if (trickCount >= collectTrick) {
				if (PlayerPrefs.GetInt ("trick" + collectTrick) == 0) {
					PlayerPrefs.SetInt ("trick" + collectTrick, 1);
					PlayerPrefs.Save ();
					collectTrick = 0;
					trickCount = 0;
					ShowMissionsCompleted ();
				} 
			}
		}
		// Hides the trick animation after 0.8 seconds.
		StartCoroutine (StopTrickCompletedAnim ());

	} // end TrickCompleted

	IEnumerator StopTrickCompletedAnim(){
		yield return new WaitForSeconds (0.8f);
		trickCompAnim.SetActive (false);
	}

	public void JumpCompleted(){
		jumpCount ++;
		if (collectJump != 0) {
			if (jumpCount >= collectJump) {
				if (PlayerPrefs.GetInt ("jump" + collectJump) == 0) {
					PlayerPrefs.SetInt ("jump" + collectJump, 1);
					PlayerPrefs.Save ();
					collectJump = 0;
					jumpCount = 0;
					ShowMissionsCompleted ();
				} 
			}
		}
	}

	/// <summary>
	/// Opens the mission banner, then checks each slot's full mission string as a completion key
	/// and writes that slot's stored info text; if several keys are set, the last one written stays
	/// on the banner.
	/// </summary>
	void ShowMissionsCompleted(){
		screens [0].transform.GetChild (11).gameObject.SetActive (true);

		if (PlayerPrefs.GetInt (m0Info) == 1) {
			screens [0].transform.GetChild (11).GetChild (0).GetComponent<Text> ().text =  PlayerPrefs.GetString ("m0info");
			m0name = null;
		}
		if (PlayerPrefs.GetInt (m1Info) == 1) {
			screens [0].transform.GetChild (11).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetString ("m1info");
			m1name = null;
		}
		if (PlayerPrefs.GetInt (m2Info) == 1) {
			screens [0].transform.GetChild (11).GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetString ("m2info");
			m2name = null;
		}
		// The banner is hidden again after 1.3 seconds.
		StartCoroutine (StopMissionCompletedAnim ());

		} // end ShowMissionsCompleted

	IEnumerator StopMissionCompletedAnim(){
		yield return new WaitForSeconds (1.3f);
		screens [0].transform.GetChild (11).gameObject.SetActive (false);
	}

	public void ShowContinue(){
		// GOLD KAYDETME
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + coinCount - savedCoinCount);
		PlayerPrefs.Save ();
		savedCoinCount = coinCount;

		screens [0].transform.GetChild (11).gameObject.SetActive (false);
		OpenScreen (1);
		// Shows the drums the next paid continue will cost.
		screens [1].transform.GetChild (6).GetChild (0).GetComponent<Text> ().text = "x" + reduceDrumCount;
		continueGame = true;
		// Matches the divisor of 5 Update uses for the continue timer fill.
		continueTimer = 5;
		// Active power-ups are dropped when the run stops.
		magnet = false;
		x2coin = false;
		SetExtraIcon (false, mExtraBgImg, mExtraImg);
		SetExtraIcon (false, cExtraBgImg, cExtraImg);

		// The continue screen's model takes the current motor's material.
		screens[1].transform.GetChild(1).GetChild(0).GetComponent<SkinnedMeshRenderer>().material = currentMotor.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material;
		screens[1].transform.GetChild(10).GetComponent<Text>().text = PlayerPrefs.GetInt("getDrum").ToString();
		screens[1].transform.GetChild(13).GetComponent<Text>().text = coinCount.ToString();
		screens[1].transform.GetChild(15).GetComponent<Text>().text = "" + (int)currentMotor.transform.position.z;

	}

	void ShowGift(){
		// 0 to 44 gives 500 money, 45 to 84 one drum, 85 to 89, 90 to 94 and 95 to 98 unlock the
		// first item still locked in their series; 99 matches no branch.
		int randomValue = Random.Range (0, 100);  // 0-99

		if (randomValue >= 0 && randomValue < 45) {
			screens [3].transform.GetChild (4).GetChild (0).gameObject.SetActive (true);
			screens [3].transform.GetChild (4).GetChild (1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 500);
			PlayerPrefs.Save ();
		} else if (randomValue >= 45 && randomValue < 85) {
			screens [3].transform.GetChild (4).GetChild (2).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("getDrum", PlayerPrefs.GetInt ("getDrum")+1);
			PlayerPrefs.Save ();
		} else if (randomValue >= 85 && randomValue < 90) {
			screens [3].transform.GetChild (4).GetChild (3).gameObject.SetActive (true);
			// Walks the flags "b0" to "b18" and unlocks only the first one that is 0; if all are
			// set, the panel shows but nothing is unlocked.
			for (int i = 0; i < 19; i++) {
				if (PlayerPrefs.GetInt ("b" + i) == 0) {
					PlayerPrefs.SetInt ("b" + i, 1);
					PlayerPrefs.Save ();
					screens [3].transform.GetChild (4).GetChild (3).transform.GetChild (0).GetComponent<SkinnedMeshRenderer> ().material = Resources.Load<Material> ("racer_mat " + i);
					break;
				}
			}
		} else if (randomValue >= 90 && randomValue < 95){
			screens [3].transform.GetChild (4).GetChild (4).gameObject.SetActive (true);
			// Same first-locked search over "mo0" to "mo8", applying that material to three
			// preview parts.
			for (int i = 0; i < 9; i++) {
				if (PlayerPrefs.GetInt ("mo" + i) == 0) {
					PlayerPrefs.SetInt ("mo" + i, 1);
					PlayerPrefs.Save ();
					screens [3].transform.GetChild(4).GetChild(4).transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = Resources.Load <Material>("motorbike_mat "+i);
					screens [3].transform.GetChild(4).GetChild(4).transform.GetChild(2).GetComponent<SkinnedMeshRenderer>().material = Resources.Load <Material>("motorbike_mat "+i);
					screens [3].transform.GetChild(4).GetChild(4).transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().material = Resources.Load <Material>("motorbike_mat "+i);
					break;
				}
			}
		} else if (randomValue >= 95 && randomValue < 99){
			screens [3].transform.GetChild (4).GetChild (5).gameObject.SetActive (true);					
				// Same first-locked search over "t1" to "t9", playing the matching trick animation
				// on the preview.
				for (int i = 1; i < 10; i++) {
					if (PlayerPrefs.GetInt ("t" + i) == 0) {
						PlayerPrefs.SetInt ("t" + i, 1);
						PlayerPrefs.Save ();
					if(i == 10)
							screens [3].transform.GetChild(4).GetChild(5).transform.GetChild(5).GetComponent<Animator>().Play ("drive_trick_10");
						else
						screens [3].transform.GetChild(4).GetChild(5).transform.GetChild(5).GetComponent<Animator>().Play ("drive_trick_0"+i);
						break;
					}
				}
		}

		// Clears the pending gift so ShowGiftScreen goes straight to the menu next time and
		// platforms may spawn gifts again.
		PlayerPrefs.SetInt ("getGift", 0);
		PlayerPrefs.Save ();

	} // end ShowGift

	// CONTINUE BTN  PUANI ALIP OYUNA DEVAM
	public void ContinueBtn(){
		// DRUM KULLAN
	
		if (PlayerPrefs.GetInt ("getDrum") >= reduceDrumCount) {
			// Each paid continue costs one more drum than the last: 1, then 2, then 3 in the same
			// run.
			PlayerPrefs.SetInt ("getDrum", (PlayerPrefs.GetInt ("getDrum") - reduceDrumCount));
			PlayerPrefs.Save ();
			reduceDrumCount++;
			// The motor is repositioned, then obstacles and coins within 14 units of its z are
			// destroyed so it does not restart into them.
			motorController.SetPosition ();
			GameObject[] obs = GameObject.FindGameObjectsWithTag ("Obstacle");
			GameObject[] coins = GameObject.FindGameObjectsWithTag ("Coin");
			OpenScreen (0);
			// Stopping continueGame halts the failure timer; the countdown then returns the state
			// to Go.
			continueGame = false;
			cdtimerText.enabled = true;
			cdReduce = true;
			foreach (GameObject item in obs) {
				if (Vector3.Distance (new Vector3 (0, 0, currentMotor.transform.position.z), new Vector3 (0, 0, item.transform.position.z)) < 14) {
					Destroy (item);
				}
			}
			foreach (GameObject c in coins) {
				if (Vector3.Distance (new Vector3 (0, 0, currentMotor.transform.position.z), new Vector3 (0, 0, c.transform.position.z)) < 14) {
					Destroy (c);
				}
			}
			drumText.text = PlayerPrefs.GetInt ("getDrum").ToString ();
			motorController.PlayAnim ("drive");
			// Counts paid continues toward the drum-use mission and completes it once under the
			// "usedrum" key plus its target.
			if (useDrum != 0) {
				useDrumCount++;
				if (useDrumCount >= useDrum) {
					if (PlayerPrefs.GetInt ("usedrum" + useDrum) == 0) {
						PlayerPrefs.SetInt ("usedrum" + useDrum, 1);
						PlayerPrefs.Save ();
						useDrum = 0;
						useDrumCount = 0;
						ShowMissionsCompleted ();
					} 
				}
			}
		} 
	} // end ContinueBtn

	// FAİLED SCREEN'IN RESTART BTN-> OYUNU YENİDEN BAŞLATMAK
	public void RestartBtn(){
		// Reloading the scene resets every field, while PlayerPrefs keeps money, drums and mission
		// flags.
		SceneManager.LoadScene ("Game");
	}

	public void ShowGiftScreen(){
		// A pending gift opens the gift screen and arms Update's tap handling; otherwise the run
		// ends at the menu.
		if (PlayerPrefs.GetInt ("getGift") > 0) {
			gift = true;
			OpenScreen (3);
		} else {
			SceneManager.LoadScene ("Menu");
		}
	}

	public void MenuBtn(){
		SceneManager.LoadScene ("Menu");
	}

	public void WatchContinue(){
		// REKLAM İZLENDİĞİ ZAMAN DEVAM EDİYON.
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				// rewardType tells HandleShowResult which reward to give when the ad finishes.
				rewardType = "watchContinue";
				var options = new ShowOptions{ resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			}
		}
	}

	public void x2EarnGold(){ 
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				rewardType = "earnx2Gold";
				var options = new ShowOptions{ resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			}
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");

			// Same resume as ContinueBtn except that no drums are charged, the cost does not grow
			// and nearby coins are left in place.
			if(rewardType == "watchContinue"){
				motorController.SetPosition ();
				GameObject[] obs = GameObject.FindGameObjectsWithTag ("Obstacle");

				OpenScreen (0);
				continueGame = false;
				cdtimerText.enabled = true;
				cdReduce = true;
				foreach (GameObject item in obs) {
					if (Vector3.Distance (new Vector3 (0, 0, currentMotor.transform.position.z), new Vector3 (0, 0, item.transform.position.z)) < 14) {
						Destroy (item);
					}
				}
				drumText.text = PlayerPrefs.GetInt ("getDrum").ToString ();
				motorController.PlayAnim ("drive");
			}
			else if(rewardType == "earnx2Gold"){
				// Adds the run's full coinCount to the stored money.
				PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + coinCount);
				PlayerPrefs.Save ();
			}
			break;
		// Skipped or failed ads give no reward.
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

	public void PauseBtn(){	
		// Pausing is only possible while riding, which keeps a pause from cutting into the
		// continue or failed flow.
		if (gameStatu == GameStatu.Go) {
			OpenScreen (4);		
			gameStatu = GameStatu.Pause;
		}
	}

	public void ContinuePauseBtn(){
		// Leaves gameStatu at Pause; Update's countdown switches it back to Go.
		OpenScreen (0);
		cdtimerText.enabled = true;
		cdReduce = true;
	}

	public void MenuPauseBtn(){
		SceneManager.LoadScene ("Menu");
	}

}
