/*
 * Drives the main menu scene. It shows the chosen rider and bike, runs the swipe carousels for
 * buying riders, bikes and tricks, and lists three missions. It also handles the music and sound
 * toggles, rewarded video ads, a bottom banner and the exit prompt. All progress lives in
 * PlayerPrefs. Integer keys like "b3", "mo2" and "t5" hold ownership, "money" and "getDrum" hold
 * currency, and each mission ID key is read as 0 open, 1 completed, 2 claimed. Screens are canvas
 * children chosen by index, and the rider and bike screens open after a one-second coroutine that
 * follows the "InTarget" animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GooglePlayGames.BasicApi;

/// <summary>
/// Canvas children by index: 0 main, 1 rider shop, 2 bike shop, 3 tricks, 4 missions, 5 shown
/// alongside any opened screen, 6 exit prompt. Inside each shop panel, child 0 is the price text,
/// child 1 an image shown with the price, child 2 the select button and child 3 the buy button.
/// </summary>
public class Menu : MonoBehaviour
{
    /// <summary>
    /// Three preview rows, paired with canvas screens: 0 riders (canvas 1), 1 bikes (canvas 2), 2
    /// tricks (canvas 3).
    /// </summary>
    public GameObject[] objScreens;
    public GameObject player;
    public GameObject canvas;
    public GameObject bgMusicPrefab;
    public Material[] bikerMats;
    public Material[] motorMats;
    /// <summary>
    /// Carousel index of the rider being shown, 0 to 19; it is both the PlayerPrefs suffix ("b" +
    /// index) and the index into Constant.BIKERS_PRICE.
    /// </summary>
    [HideInInspector] public int bikerCount;
    /// <summary>
    /// Bike carousel index, 0 to 9, used for "mo" + index, Constant.MOTORS_PRICE and the "motorMat"
    /// material slot.
    /// </summary>
    [HideInInspector] public int motorCount;
    /// <summary>
    /// Trick carousel index, 1 to 10 and not 0-based: the price is read at trickCount - 1 and the
    /// preview child at trickCount - 1.
    /// </summary>
    [HideInInspector] public int trickCount;
    public Text coinText;
    public Text gasText;
    public Text hScoreText;
    public Image musicImg;
    public Image soundImg;
    /// <summary>
    /// Parallel to missionsID: entry i is the text shown for the mission whose PlayerPrefs key is
    /// missionsID[i], so both arrays must be the same length and order.
    /// </summary>
    public string[] missionsText;
    public string[] missionsID;
    /// <summary>
    /// Rebuilt by CheckMissions from every mission not yet claimed (state other than 2), in array
    /// order; the first three fill the slots m0, m1 and m2.
    /// </summary>
    public List<string> unlockedMissions;
    public List<string> unlockedMissionsID;

    private GameObject bgMusic;
    private Animator animator;
    private Vector2 slideStart;
    private Vector2 slideFinish;
    /// <summary>
    /// Destination of the current carousel slide; while move is true the active row is stepped
    /// toward it each frame.
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// Shared by all three carousels: true while a row is sliding, so swipes are ignored until the
    /// row arrives and the panel is refreshed.
    /// </summary>
    private bool move;

    private Ray ray;
    private RaycastHit hit;
    private string btnName;

    private string m0name;
    private string m1name;
    private string m2name;
    private string m0Info;
    private string m1Info;
    private string m2Info;
    private int collectBiker;
    private int collectMotor;
    private int collectTrick;
    private int missionsBikerCount;
    private int missionsMotorCount;
    private int missionsTrickCount;
    /// <summary>
    /// Last screen opened through OpenCanvasScreen with a real index; ExitNoBtn reopens it when the
    /// exit prompt is dismissed.
    /// </summary>
    private int currentScreenID;

    /// <summary>
    /// Order matters here: bgMusic must be found or created before CheckMusic and CheckSound, which
    /// read it, and the first-open defaults must be written before the price panels ask which items
    /// are owned.
    /// </summary>
    private void Start()
    {
        animator = GetComponent<Animator>();
        move = false;
        bikerCount = 0;
        motorCount = 0;
        // Tricks count from 1, so the first trick is index 1 rather than 0.
        trickCount = 1;

        player.SetActive(true);
        ChangePlayerMaterial();

        // An unset "firstOpen" reads as 0, so this runs once per install. It marks the first
        // rider, the first bike and trick 1 as owned and grants 5 drums.
        if (PlayerPrefs.GetInt("firstOpen") == 0)
        {
            PlayerPrefs.SetInt("b0", 1);
            PlayerPrefs.SetInt("mo0", 1);
            PlayerPrefs.SetInt("t1", 1);
            PlayerPrefs.SetInt("getDrum", 5);
            PlayerPrefs.SetInt("firstOpen", 1);
            PlayerPrefs.Save();
        }

        // The music object is created with Instantiate, so its name carries the "(Clone)" suffix.
        // Finding it by that name keeps a single copy when the menu scene loads again.
        // DontDestroyOnLoad keeps it playing across scene changes.
        bgMusic = GameObject.Find("BgMusic(Clone)");

        if (bgMusic == null)
        {
            bgMusic = Instantiate(bgMusicPrefab, Vector3.zero, Quaternion.identity);
            DontDestroyOnLoad(bgMusic);
        }
        else
        {
            DontDestroyOnLoad(bgMusic);
        }

        // When the menu first opens the missions panel is not active, so this call only writes the
        // m0 to m2 slot keys, which the buy buttons later read.
        CheckMissions();
        CheckMusic();
        CheckSound();
        UpdateCoinAndGas();
        hScoreText.text = "HIGH SCORE " + PlayerPrefs.GetInt("hScore");

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            RequestBanner();
        }
    }

    private GoogleMobileAds.Api.BannerView bannerView;

    /// <summary>
    /// Creates a standard banner at the bottom of the screen and starts loading it. The view is
    /// kept in bannerView so it can be destroyed before the Game scene loads.
    /// </summary>
    private void RequestBanner()
    {
        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

        this.bannerView = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        this.bannerView.LoadAd(request);
    }

    /// <summary>
    /// "music" 0 means on and any other value means off. On, the music source is unmuted and the
    /// button and its first child icon are drawn at full white. Off, both are greyed to 107 and the
    /// source is muted.
    /// </summary>
    private void CheckMusic()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            bgMusic.GetComponent<AudioSource>().mute = false;
            musicImg.color = new Color32(255, 255, 255, 255);
            musicImg.transform.GetChild(0).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            musicImg.color = new Color32(107, 107, 107, 255);
            musicImg.transform.GetChild(0).GetComponent<Image>().color = new Color32(107, 107, 107, 255);
            bgMusic.GetComponent<AudioSource>().mute = true;
        }
    }

    /// <summary>
    /// Applies the "sound" setting to every AudioSource found in the scene, skipping any whose
    /// object name matches the music object. The music stays under the separate music toggle.
    /// FindObjectsOfType returns only active objects, so sources on inactive objects keep their old
    /// mute state.
    /// </summary>
    private void CheckSound()
    {
        AudioSource[] audios = FindObjectsOfType<AudioSource>();

        if (PlayerPrefs.GetInt("sound") == 0)
        {
            foreach (AudioSource a in audios)
            {
                if (a.name != bgMusic.name)
                    a.mute = false;
            }

            soundImg.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            foreach (AudioSource a in audios)
            {
                if (a.name != bgMusic.name)
                    a.mute = true;
            }

            soundImg.color = new Color32(107, 107, 107, 255);
        }
    }

    /// <summary>
    /// Player child 0 is the rider mesh and children 1 to 3 are bike meshes sharing one material.
    /// Both indices come from PlayerPrefs and default to 0, the starting rider and bike.
    /// </summary>
    private void ChangePlayerMaterial()
    {
        player.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material = bikerMats[PlayerPrefs.GetInt("bikerMat")];
        player.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
        player.transform.GetChild(2).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
        player.transform.GetChild(3).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
    }

    private void Update()
    {
        // Back key, checked in screen order. On the main screen it hides everything and shows the
        // exit prompt (child 6). From a rider or bike shop it plays "OutTarget" and returns to
        // main after the coroutine. From tricks or missions it returns to main at once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (canvas.transform.GetChild(0).gameObject.activeInHierarchy)
            {
                OpenCanvasScreen(-1);
                canvas.transform.GetChild(6).gameObject.SetActive(true);
                player.SetActive(false);
            }
            else if (canvas.transform.GetChild(1).gameObject.activeInHierarchy || canvas.transform.GetChild(2).gameObject.activeInHierarchy)
            {
                OpenCanvasScreen(-1);
                animator.Play("OutTarget");
                player.SetActive(true);
                StartCoroutine(WaitForOutTarget());
            }
            else if (canvas.transform.GetChild(3).gameObject.activeInHierarchy || canvas.transform.GetChild(4).gameObject.activeInHierarchy)
            {
                OpenObjScreen(-1);
                OpenCanvasScreen(0);
                player.SetActive(true);
            }
        }

        // At most one handler runs per frame. The tricks carousel is found through its canvas
        // screen, and main-screen clicks are only raycast when no carousel is open.
        if (objScreens[0].activeInHierarchy)
        {
            CheckBikers();
        }
        else if (objScreens[1].activeInHierarchy)
        {
            CheckMotors();
        }
        else if (canvas.transform.GetChild(3).gameObject.activeInHierarchy)
        {
            CheckTricks();
        }
        else if (canvas.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            RaycastMouse();
        }
    }

    /// <summary>
    /// A left click on the collider named "motorbike_Prefab" starts the game, the same as the
    /// tap-to-play button. The banner is destroyed first because the ad view is not part of the
    /// scene and would otherwise stay on screen.
    /// </summary>
    private void RaycastMouse()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "motorbike_Prefab")
                {
                    if (this.bannerView != null)
                        bannerView.Destroy();

                    SceneManager.LoadScene("Game");
                }
            }
        }
    }

    /// <summary>
    /// Two-phase carousel. While idle, a press stores the start point and the release classifies
    /// the swipe. A right swipe (1) goes to the previous rider and moves the row +2 on z, and a
    /// left swipe (2) goes to the next rider and moves it -2. While moving, the row slides at 10
    /// units per second, so one step of 2 units takes 0.2 s. On arrival the price panel is
    /// refreshed.
    /// </summary>
    private void CheckBikers()
    {
        if (!move)
        {
            if (Input.GetMouseButtonDown(0))
            {
                slideStart = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // slideStart starts as zero, so this skips a release that had no recorded press.
                if (slideStart != Vector2.zero)
                {
                    slideFinish = Input.mousePosition;

                    if (slideSide(slideStart, slideFinish) == 1)
                    {
                        if (bikerCount > 0)
                        {
                            bikerCount--;
                            move = true;
                            targetPos = new Vector3(objScreens[0].transform.position.x, objScreens[0].transform.position.y, objScreens[0].transform.position.z + 2f);
                        }
                    }
                    else if (slideSide(slideStart, slideFinish) == 2)
                    {
                        // 19 is the last valid index, which gives 20 riders (0 to 19).
                        if (bikerCount < 19)
                        {
                            bikerCount++;
                            move = true;
                            targetPos = new Vector3(objScreens[0].transform.position.x, objScreens[0].transform.position.y, objScreens[0].transform.position.z - 2f);
                        }
                    }
                }
            }
        }
        else
        {
            objScreens[0].transform.position = Vector3.MoveTowards(objScreens[0].transform.position, targetPos, 10 * Time.deltaTime);
            // Both the select and buy buttons stay hidden while the row is moving, so neither can
            // be pressed on an item that is not centred yet.
            canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
            canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);

            // MoveTowards never overshoots and lands exactly on the target, so this comparison
            // becomes true on the arrival frame.
            if (objScreens[0].transform.position == targetPos)
            {
                // Owned item: the price text is cleared, its image hidden and only the select
                // button shown. Otherwise the price from Constant.BIKERS_PRICE is shown with the
                // buy button.
                if (PlayerPrefs.GetInt("b" + bikerCount) == 1)
                {
                    canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
                    canvas.transform.GetChild(1).GetChild(1).GetComponent<Image>().enabled = false;
                    canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                    canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Constant.BIKERS_PRICE[bikerCount].ToString();
                    canvas.transform.GetChild(1).GetChild(1).GetComponent<Image>().enabled = true;
                    canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
                }

                move = false;
            }
        }
    }

    /// <summary>
    /// Same swipe-and-slide logic as the rider carousel, applied to row 1, canvas panel 2 and the
    /// "mo" keys. The index ranges from 0 to 9, giving 10 bikes.
    /// </summary>
    private void CheckMotors()
    {
        if (!move)
        {
            if (Input.GetMouseButtonDown(0))
            {
                slideStart = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (slideStart != Vector2.zero)
                {
                    slideFinish = Input.mousePosition;

                    if (slideSide(slideStart, slideFinish) == 1)
                    {
                        if (motorCount > 0)
                        {
                            motorCount--;
                            move = true;
                            targetPos = new Vector3(objScreens[1].transform.position.x, objScreens[1].transform.position.y, objScreens[1].transform.position.z + 2f);
                        }
                    }
                    else if (slideSide(slideStart, slideFinish) == 2)
                    {
                        if (motorCount < 9)
                        {
                            motorCount++;
                            move = true;
                            targetPos = new Vector3(objScreens[1].transform.position.x, objScreens[1].transform.position.y, objScreens[1].transform.position.z - 2f);
                        }
                    }
                }
            }
        }
        else
        {
            objScreens[1].transform.position = Vector3.MoveTowards(objScreens[1].transform.position, targetPos, 10 * Time.deltaTime);
            canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
            canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);

            if (objScreens[1].transform.position == targetPos)
            {
                if (PlayerPrefs.GetInt("mo" + motorCount) == 1)
                {
                    canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = string.Empty;
                    canvas.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = false;
                    canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                    canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Constant.MOTORS_PRICE[motorCount].ToString();
                    canvas.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = true;
                    canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
                }

                move = false;
            }
        }
    }

    /// <summary>
    /// Trick carousel on row 2. It moves along x instead of z and keeps the index between 1 and 10.
    /// On arrival it starts the centred preview's animation as well as refreshing the panel.
    /// </summary>
    private void CheckTricks()
    {
        if (!move)
        {
            if (Input.GetMouseButtonDown(0))
            {
                slideStart = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (slideStart != Vector2.zero)
                {
                    slideFinish = Input.mousePosition;

                    if (slideSide(slideStart, slideFinish) == 1)
                    {
                        if (trickCount > 1)
                        {
                            trickCount--;
                            move = true;
                            targetPos = new Vector3(objScreens[2].transform.position.x + 2f, objScreens[2].transform.position.y, objScreens[2].transform.position.z);
                        }
                    }
                    else if (slideSide(slideStart, slideFinish) == 2)
                    {
                        if (trickCount < 10)
                        {
                            trickCount++;
                            move = true;
                            targetPos = new Vector3(objScreens[2].transform.position.x - 2f, objScreens[2].transform.position.y, objScreens[2].transform.position.z);
                        }
                    }
                }
            }
        }
        else
        {
            objScreens[2].transform.position = Vector3.MoveTowards(objScreens[2].transform.position, targetPos, 10 * Time.deltaTime);
            canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(false);
            canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(false);

            if (objScreens[2].transform.position == targetPos)
            {
                if (PlayerPrefs.GetInt("t" + trickCount) == 1)
                {
                    canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
                    canvas.transform.GetChild(3).GetChild(1).GetComponent<Image>().enabled = false;
                    canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(true);
                    canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    // Prices are 0-based while tricks start at 1: trick 4 shows
                    // Constant.TRICKS_PRICE[3].
                    canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Constant.TRICKS_PRICE[trickCount - 1].ToString();
                    canvas.transform.GetChild(3).GetChild(1).GetComponent<Image>().enabled = true;
                    canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(false);
                    canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(true);
                }

                // Animation names are zero-padded to two digits: trick 3 plays "drive_trick_03"
                // and trick 10 plays "drive_trick_10". Child trickCount - 1 is the preview for
                // that trick.
                if (trickCount == 10)
                {
                    objScreens[2].transform.GetChild(trickCount - 1).GetComponent<Animator>().Play("drive_trick_10");
                }
                else
                {
                    objScreens[2].transform.GetChild(trickCount - 1).GetComponent<Animator>().Play("drive_trick_0" + trickCount);
                }

                move = false;
            }
        }
    }

    /// <summary>
    /// Returns 1 when the finger moved right by more than 50 pixels, 2 when it moved left by more
    /// than 50, and 0 otherwise. Only x is compared, so vertical motion is ignored. For example, a
    /// press at x 300 released at x 420 returns 1, and a release at x 330 returns 0. The result is
    /// the same on either half of the screen.
    /// </summary>
    private int slideSide(Vector2 start, Vector2 finish)
    {
        if (start.x >= Screen.width / 2) // sağ
        {
            if (finish.x >= start.x && Vector2.Distance(new Vector2(start.x, 0), new Vector2(finish.x, 0)) > 50)
            {
                return 1;
            }
            else if (start.x >= finish.x && Vector2.Distance(new Vector2(start.x, 0), new Vector2(finish.x, 0)) > 50)
            {
                return 2;
            }
        }
        else // sol
        {
            if (finish.x >= start.x && Vector2.Distance(new Vector2(start.x, 0), new Vector2(finish.x, 0)) > 50)
            {
                return 1;
            }
            else if (start.x >= finish.x && Vector2.Distance(new Vector2(start.x, 0), new Vector2(finish.x, 0)) > 50)
            {
                return 2;
            }
        }

        return 0;
    }

    #region BUTTONS

    /// <summary>
    /// Shows the current "money" and "getDrum" values; every change to either key is followed by a
    /// call to this.
    /// </summary>
    private void UpdateCoinAndGas()
    {
        coinText.text = PlayerPrefs.GetInt("money").ToString();
        gasText.text = PlayerPrefs.GetInt("getDrum").ToString();
    }

    /// <summary>
    /// Flips "music" between 0 (on) and 1 (off), saves it, then applies it through CheckMusic.
    /// </summary>
    public void MusicBtn()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            PlayerPrefs.Save();
        }

        CheckMusic();
    }

    /// <summary>
    /// Flips "sound" between 0 (on) and 1 (off), saves it, then re-mutes or unmutes the scene's
    /// effect sources through CheckSound.
    /// </summary>
    public void SoundBtn()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
        }

        CheckSound();
    }

    public void TapToPlayBtn()
    {
        if (this.bannerView != null)
            this.bannerView.Destroy();

        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Resets the carousel to the first rider and puts the row back at z 13, where index 0 is
    /// centred. Every later step moves the row in 2-unit steps from there. The canvas is hidden
    /// while "InTarget" plays, and the rider screen opens one second later.
    /// </summary>
    public void BikersBtn()
    {
        animator.Play("InTarget");

        bikerCount = 0;
        objScreens[0].transform.position = new Vector3(objScreens[0].transform.position.x, objScreens[0].transform.position.y, 13);
        OpenCanvasScreen(-1);
        StartCoroutine(WaitForInTarget(0));
    }

    /// <summary>
    /// Saves the centred rider as "bikerMat" only while the rider row is active. It then updates
    /// the player model and returns to the main screen after "OutTarget". The select button is
    /// shown only for owned riders.
    /// </summary>
    public void BikerSelectBtn()
    {
        if (objScreens[0].activeInHierarchy)
        {
            PlayerPrefs.SetInt("bikerMat", bikerCount);
            PlayerPrefs.Save();
        }

        ChangePlayerMaterial();
        animator.Play("OutTarget");
        OpenCanvasScreen(-1);
        StartCoroutine(WaitForOutTarget());
    }

    /// <summary>
    /// Nothing happens when money is short. Otherwise the price is deducted, the rider is marked
    /// owned and saved, and the panel switches to the select button.
    /// </summary>
    public void BikerBuyBtn()
    {
        if (PlayerPrefs.GetInt("money") >= Constant.BIKERS_PRICE[bikerCount])
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - Constant.BIKERS_PRICE[bikerCount]);
            PlayerPrefs.SetInt("b" + bikerCount, 1);
            PlayerPrefs.Save();
            UpdateCoinAndGas();

            if (PlayerPrefs.GetInt("b" + bikerCount) == 1)
            {
                canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
                canvas.transform.GetChild(1).GetChild(1).GetComponent<Image>().enabled = false;
                canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Constant.BIKERS_PRICE[bikerCount].ToString();
                canvas.transform.GetChild(1).GetChild(1).GetComponent<Image>().enabled = true;
                canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            }

            // If any of the three active mission slots holds an ID containing "biker", the
            // "biker1" key is set to 1. Only the first matching slot is checked, and each match
            // writes the same key.
            if (PlayerPrefs.GetString("m0").Contains("biker"))
            {
                PlayerPrefs.SetInt("biker1", 1);
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetString("m1").Contains("biker"))
            {
                PlayerPrefs.SetInt("biker1", 1);
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetString("m2").Contains("biker"))
            {
                PlayerPrefs.SetInt("biker1", 1);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Opens the bike shop with the same reset-and-wait sequence as BikersBtn: index 0, the row
    /// placed at z 13, then the bike screen after one second.
    /// </summary>
    public void MotorsBtn()
    {
        animator.Play("InTarget");

        motorCount = 0;
        objScreens[1].transform.position = new Vector3(objScreens[0].transform.position.x, objScreens[0].transform.position.y, 13);
        OpenCanvasScreen(-1);
        StartCoroutine(WaitForInTarget(1));
    }

    /// <summary>
    /// Saves the centred bike as "motorMat" while the bike row is active. Because the player's
    /// three bike meshes read this key, all of them change together.
    /// </summary>
    public void MotorSelectBtn()
    {
        if (objScreens[1].activeInHierarchy)
        {
            PlayerPrefs.SetInt("motorMat", motorCount);
            PlayerPrefs.Save();
        }

        ChangePlayerMaterial();
        animator.Play("OutTarget");
        OpenCanvasScreen(-1);
        StartCoroutine(WaitForOutTarget());
    }

    /// <summary>
    /// Mirrors BikerBuyBtn for bikes: deducts Constant.MOTORS_PRICE[motorCount], sets "mo" + index,
    /// and marks "motor1" when an active mission ID contains "motor".
    /// </summary>
    public void MotorBuyBtn()
    {
        if (PlayerPrefs.GetInt("money") >= Constant.MOTORS_PRICE[motorCount])
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - Constant.MOTORS_PRICE[motorCount]);
            PlayerPrefs.SetInt("mo" + motorCount, 1);
            PlayerPrefs.Save();
            UpdateCoinAndGas();

            if (PlayerPrefs.GetInt("mo" + motorCount) == 1)
            {
                canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = string.Empty;
                canvas.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = false;
                canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Constant.MOTORS_PRICE[motorCount].ToString();
                canvas.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = true;
                canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetString("m0").Contains("motor"))
            {
                PlayerPrefs.SetInt("motor1", 1);
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetString("m1").Contains("motor"))
            {
                PlayerPrefs.SetInt("motor1", 1);
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetString("m2").Contains("motor"))
            {
                PlayerPrefs.SetInt("motor1", 1);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Unlike the rider and bike shops, the tricks screen opens at once with no camera animation.
    /// The player is hidden, the row is placed at x 0 with trick 1 centred, and the first preview's
    /// animation is started.
    /// </summary>
    public void TricksBtn()
    {
        trickCount = 1;
        player.SetActive(false);
        OpenCanvasScreen(3);
        OpenObjScreen(2);
        objScreens[2].transform.position = new Vector3(0, objScreens[2].transform.position.y, objScreens[2].transform.position.z);
        objScreens[2].transform.GetChild(0).GetComponent<Animator>().Play("drive_trick_0" + trickCount);

        if (PlayerPrefs.GetInt("t" + trickCount) == 1)
        {
            canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
            canvas.transform.GetChild(3).GetChild(1).GetComponent<Image>().enabled = false;
            canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(true);
            canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Constant.TRICKS_PRICE[trickCount].ToString();
            canvas.transform.GetChild(3).GetChild(1).GetComponent<Image>().enabled = true;
            canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(false);
            canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns from tricks to the main screen and shows the player model again.
    /// </summary>
    public void TrickMenuBtn()
    {
        OpenCanvasScreen(0);
        OpenObjScreen(-1);
        player.SetActive(true);
    }

    /// <summary>
    /// Charges Constant.TRICKS_PRICE[trickCount - 1] and marks "t" + trickCount as owned. It then
    /// marks "trick1" when an active mission ID contains "trick".
    /// </summary>
    public void TrickBuyBtn()
    {
        Debug.Log(Constant.TRICKS_PRICE[trickCount - 1]);

        if (PlayerPrefs.GetInt("money") >= Constant.TRICKS_PRICE[trickCount - 1])
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - Constant.TRICKS_PRICE[trickCount - 1]);
            PlayerPrefs.SetInt("t" + trickCount, 1);
            PlayerPrefs.Save();
            UpdateCoinAndGas();

            if (PlayerPrefs.GetInt("t" + trickCount) == 1)
            {
                canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = string.Empty;
                canvas.transform.GetChild(3).GetChild(1).GetComponent<Image>().enabled = false;
                canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(true);
                canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                canvas.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Constant.TRICKS_PRICE[trickCount].ToString();
                canvas.transform.GetChild(3).GetChild(1).GetComponent<Image>().enabled = true;
                canvas.transform.GetChild(3).GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(3).GetChild(3).gameObject.SetActive(true);
            }

            if (PlayerPrefs.GetString("m0").Contains("trick"))
            {
                PlayerPrefs.SetInt("trick1", 1);
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetString("m1").Contains("trick"))
            {
                PlayerPrefs.SetInt("trick1", 1);
                PlayerPrefs.Save();
            }
            else if (PlayerPrefs.GetString("m2").Contains("trick"))
            {
                PlayerPrefs.SetInt("trick1", 1);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// The three mission slots (children 2 to 4) are shown and the confirm panel (child 5) hidden
    /// before CheckMissions runs. Opening the screen first matters, because CheckMissions only
    /// writes slot labels while panel 4 is active.
    /// </summary>
    public void MissionsBtn()
    {
        OpenCanvasScreen(4);
        canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);

        CheckMissions();
    }
    /// <summary>
    /// Rebuilds the unclaimed mission list and assigns its first three entries to slots m0, m1 and
    /// m2. Empty slots get the ID "null" and the label "-". Example: five missions in states 2, 1,
    /// 0, 0, 2 leave missions 1, 2 and 3, so m0 is mission 1, which shows as completed. The labels
    /// and slot button names are only written while the missions panel is active, but the
    /// PlayerPrefs slots are always updated.
    /// </summary>
    private void CheckMissions()
    {
        btnName = "-";
        unlockedMissions = new List<string>();
        unlockedMissionsID = new List<string>();

        for (int i = 0; i < missionsText.Length; i++)
        {
            // State 2 means the reward was claimed or the mission was skipped; those missions drop
            // off the list and the next unclaimed ones move up.
            if (PlayerPrefs.GetInt(missionsID[i]) != 2)
            {
                unlockedMissions.Add(missionsText[i]);
                unlockedMissionsID.Add(missionsID[i]);
            }
        }

        if (unlockedMissions.Count >= 3)
        {
            if (canvas.transform.GetChild(4).gameObject.activeInHierarchy)
            {
                canvas.transform.GetChild(4).GetChild(2).GetChild(0).GetComponent<Text>().text = unlockedMissions[0];
                // Each slot button is renamed to its mission ID, so MissionUnlockBtn can use the
                // button name directly as the PlayerPrefs key.
                canvas.transform.GetChild(4).GetChild(2).name = unlockedMissionsID[0];

                canvas.transform.GetChild(4).GetChild(3).GetChild(0).GetComponent<Text>().text = unlockedMissions[1];
                canvas.transform.GetChild(4).GetChild(3).name = unlockedMissionsID[1];

                canvas.transform.GetChild(4).GetChild(4).GetChild(0).GetComponent<Text>().text = unlockedMissions[2];
                canvas.transform.GetChild(4).GetChild(4).name = unlockedMissionsID[2];
            }

            PlayerPrefs.SetString("m0", unlockedMissionsID[0]);
            PlayerPrefs.SetString("m0info", unlockedMissions[0]);

            PlayerPrefs.SetString("m1", unlockedMissionsID[1]);
            PlayerPrefs.SetString("m1info", unlockedMissions[1]);

            PlayerPrefs.SetString("m2", unlockedMissionsID[2]);
            PlayerPrefs.SetString("m2info", unlockedMissions[2]);
        }
        else if (unlockedMissions.Count > 1)
        {
            if (canvas.transform.GetChild(4).gameObject.activeInHierarchy)
            {
                canvas.transform.GetChild(4).GetChild(2).GetChild(0).GetComponent<Text>().text = unlockedMissions[0];
                canvas.transform.GetChild(4).GetChild(2).name = unlockedMissionsID[0];

                canvas.transform.GetChild(4).GetChild(3).GetChild(0).GetComponent<Text>().text = unlockedMissions[1];
                canvas.transform.GetChild(4).GetChild(3).name = unlockedMissionsID[1];

                canvas.transform.GetChild(4).GetChild(4).GetChild(0).GetComponent<Text>().text = "-";
                canvas.transform.GetChild(4).GetChild(4).name = "-";
            }

            PlayerPrefs.SetString("m0", unlockedMissionsID[0]);
            PlayerPrefs.SetString("m0info", unlockedMissions[0]);

            PlayerPrefs.SetString("m1", unlockedMissionsID[1]);
            PlayerPrefs.SetString("m1info", unlockedMissions[1]);

            PlayerPrefs.SetString("m2", "null");
            PlayerPrefs.SetString("m2info", "null");

            PlayerPrefs.Save();
        }
        else if (unlockedMissions.Count > 0)
        {
            if (canvas.transform.GetChild(4).gameObject.activeInHierarchy)
            {
                canvas.transform.GetChild(4).GetChild(2).GetChild(0).GetComponent<Text>().text = unlockedMissions[0];
                canvas.transform.GetChild(4).GetChild(2).name = unlockedMissionsID[0];

                canvas.transform.GetChild(4).GetChild(3).GetChild(0).GetComponent<Text>().text = "-";
                canvas.transform.GetChild(4).GetChild(3).name = "-";

                canvas.transform.GetChild(4).GetChild(4).GetChild(0).GetComponent<Text>().text = "-";
                canvas.transform.GetChild(4).GetChild(4).name = "-";
            }

            PlayerPrefs.SetString("m0", unlockedMissionsID[0]);
            PlayerPrefs.SetString("m0info", unlockedMissions[0]);

            PlayerPrefs.SetString("m1", "null");
            PlayerPrefs.SetString("m1info", "null");

            PlayerPrefs.SetString("m2", "null");
            PlayerPrefs.SetString("m2info", "null");

            PlayerPrefs.Save();
        }
        else
        {
            if (canvas.transform.GetChild(4).gameObject.activeInHierarchy)
            {
                canvas.transform.GetChild(4).GetChild(2).GetChild(0).GetComponent<Text>().text = "-";
                canvas.transform.GetChild(4).GetChild(2).name = "-";

                canvas.transform.GetChild(4).GetChild(3).GetChild(0).GetComponent<Text>().text = "-";
                canvas.transform.GetChild(4).GetChild(3).name = "-";

                canvas.transform.GetChild(4).GetChild(4).GetChild(0).GetComponent<Text>().text = "-";
                canvas.transform.GetChild(4).GetChild(4).name = "-";
            }

            PlayerPrefs.SetString("m0", "null");
            PlayerPrefs.SetString("m0info", "null");

            PlayerPrefs.SetString("m1", "null");
            PlayerPrefs.SetString("m1info", "null");

            PlayerPrefs.SetString("m2", "null");
            PlayerPrefs.SetString("m2info", "null");

            PlayerPrefs.Save();
        }

        // A slot whose mission key reads 1 plays "MCompleted" and shows its child 1 image.
        // Anything else plays "New State" and hides it.
        if (canvas.transform.GetChild(4).gameObject.activeInHierarchy)
        {
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("m0")) == 1)
            {
                canvas.transform.GetChild(4).GetChild(2).GetComponent<Animator>().Play("MCompleted");
                canvas.transform.GetChild(4).GetChild(2).GetChild(1).GetComponent<Image>().enabled = true;
            }
            else
            {
                canvas.transform.GetChild(4).GetChild(2).GetComponent<Animator>().Play("New State");
                canvas.transform.GetChild(4).GetChild(2).GetChild(1).GetComponent<Image>().enabled = false;
            }

            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("m1")) == 1)
            {
                canvas.transform.GetChild(4).GetChild(3).GetComponent<Animator>().Play("MCompleted");
                canvas.transform.GetChild(4).GetChild(3).GetChild(1).GetComponent<Image>().enabled = true;
            }
            else
            {
                canvas.transform.GetChild(4).GetChild(3).GetComponent<Animator>().Play("New State");
                canvas.transform.GetChild(4).GetChild(3).GetChild(1).GetComponent<Image>().enabled = false;
            }

            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("m2")) == 1)
            {
                canvas.transform.GetChild(4).GetChild(4).GetComponent<Animator>().Play("MCompleted");
                canvas.transform.GetChild(4).GetChild(4).GetChild(1).GetComponent<Image>().enabled = true;
            }
            else
            {
                canvas.transform.GetChild(4).GetChild(4).GetComponent<Animator>().Play("New State");
                canvas.transform.GetChild(4).GetChild(4).GetChild(1).GetComponent<Image>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Bound to each slot button with the button itself as the argument. An open mission (0) hides
    /// the slots and shows the confirm panel, keeping its ID in btnName for MissionsYesBtn. A
    /// completed mission (1) is marked claimed (2), pays 1000 money and refreshes the list. A
    /// claimed or empty slot does nothing.
    /// </summary>
    public void MissionUnlockBtn(Button btn)
    {
        btnName = btn.name;

        if (PlayerPrefs.GetInt(btnName) == 0)
        {
            canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive(false);
            canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(false);
            canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(false);
            canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(btnName) == 1)
        {
            PlayerPrefs.SetInt(btnName, 2);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 1000);
            PlayerPrefs.Save();

            // Sibling indices 2, 3 and 4 are the slots for m0, m1 and m2. The removed entries do
            // not matter for long, because CheckMissions rebuilds both lists from PlayerPrefs
            // right after.
            if (btn.transform.GetSiblingIndex() == 2)
            {
                PlayerPrefs.SetString("m0", "null");
                PlayerPrefs.Save();
                unlockedMissions.Remove(unlockedMissions[0]);
                unlockedMissionsID.Remove(unlockedMissionsID[0]);
            }
            else if (btn.transform.GetSiblingIndex() == 3)
            {
                PlayerPrefs.SetString("m1", "null");
                PlayerPrefs.Save();
                unlockedMissions.Remove(unlockedMissions[1]);
                unlockedMissionsID.Remove(unlockedMissionsID[1]);
            }
            else if (btn.transform.GetSiblingIndex() == 4)
            {
                PlayerPrefs.SetString("m2", "null");
                PlayerPrefs.Save();
                unlockedMissions.Remove(unlockedMissions[2]);
                unlockedMissionsID.Remove(unlockedMissionsID[2]);
            }

            UpdateCoinAndGas();
            CheckMissions();
        }
    }

    /// <summary>
    /// Confirms skipping the mission named in btnName for 2500 money by setting it to claimed (2).
    /// Nothing happens below 2500 money or when btnName is "-", the value CheckMissions stores in
    /// it.
    /// </summary>
    public void MissionsYesBtn()
    {
        if (PlayerPrefs.GetInt("money") >= 2500)
        {
            if (!string.IsNullOrEmpty(btnName) && btnName != "-")
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 2500);
                PlayerPrefs.SetInt(btnName, 2);
                PlayerPrefs.Save();
                canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
                canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(true);
                canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);
                canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);
                UpdateCoinAndGas();
                CheckMissions();
            }
        }
    }

    /// <summary>
    /// Closes the confirm panel without charging and shows the three slots again.
    /// </summary>
    public void MissionsNoBtn()
    {
        canvas.transform.GetChild(4).GetChild(2).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(3).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(4).gameObject.SetActive(true);
        canvas.transform.GetChild(4).GetChild(5).gameObject.SetActive(false);
    }

    public void MissionsMenuBtn()
    {
        OpenCanvasScreen(0);
    }

    /// <summary>
    /// Runs one second after "InTarget" starts, then shows row targetID with canvas screen targetID
    /// + 1. For the rider row it paints every preview's bike meshes with the saved bike material,
    /// so the riders appear on the current bike. It then fills the price panel for index 0.
    /// </summary>
    private IEnumerator WaitForInTarget(int targetID)
    {
        yield return new WaitForSeconds(1f);

        OpenObjScreen(targetID);
        OpenCanvasScreen(targetID + 1);

        if (targetID == 0)
        {
            foreach (Transform t in objScreens[0].transform)
            {
                t.GetChild(1).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
                t.GetChild(2).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
                t.GetChild(3).GetComponent<SkinnedMeshRenderer>().material = motorMats[PlayerPrefs.GetInt("motorMat")];
            }

            if (PlayerPrefs.GetInt("b" + bikerCount) == 1)
            {
                canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
                canvas.transform.GetChild(1).GetChild(1).GetComponent<Image>().enabled = false;
                canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Constant.BIKERS_PRICE[bikerCount].ToString();
                canvas.transform.GetChild(1).GetChild(1).GetComponent<Image>().enabled = true;
                canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);
            }
        }
        else if (targetID == 1)
        {
            if (PlayerPrefs.GetInt("mo" + motorCount) == 1)
            {
                canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = string.Empty;
                canvas.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = false;
                canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
                canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                canvas.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Constant.MOTORS_PRICE[motorCount].ToString();
                canvas.transform.GetChild(2).GetChild(1).GetComponent<Image>().enabled = true;
                canvas.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                canvas.transform.GetChild(2).GetChild(3).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// After the one-second wait it hides every preview row and reopens the main screen.
    /// </summary>
    private IEnumerator WaitForOutTarget()
    {
        yield return new WaitForSeconds(1f);

        OpenObjScreen(-1);
        OpenCanvasScreen(0);
    }

    /// <summary>
    /// -1 hides every canvas child and leaves currentScreenID unchanged. Any other index shows only
    /// that child, records it, and then also turns on child 5. Child 5 therefore stays visible with
    /// every screen opened this way, even when screenID is 5 or 6.
    /// </summary>
    private void OpenCanvasScreen(int screenID)
    {
        if (screenID == -1)
        {
            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                canvas.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            currentScreenID = screenID;

            for (int i = 0; i < canvas.transform.childCount; i++)
            {
                if (i == screenID)
                {
                    canvas.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    canvas.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            canvas.transform.GetChild(5).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// -1 hides all preview rows; any other index shows that row alone.
    /// </summary>
    private void OpenObjScreen(int screenID)
    {
        if (screenID == -1)
        {
            for (int i = 0; i < objScreens.Length; i++)
            {
                objScreens[i].gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < objScreens.Length; i++)
            {
                if (i == screenID)
                {
                    objScreens[i].gameObject.SetActive(true);
                }
                else
                {
                    objScreens[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Set just before a rewarded ad is shown, so the shared result callback knows which reward to
    /// pay.
    /// </summary>
    private string rewardType;

    /// <summary>
    /// Shows the "rewardedVideo" placement only when online and when an ad is ready; otherwise the
    /// press does nothing.
    /// </summary>
    public void Free1000G()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                rewardType = "1000g";

                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    /// <summary>
    /// Same as Free1000G, but a finished ad pays 3 drums instead of coins.
    /// </summary>
    public void FreeDrum()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                rewardType = "freeDrum";

                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    /// <summary>
    /// Only a fully watched ad pays. Finished adds 1000 money or 3 drums based on rewardType, while
    /// skipped and failed ads only log.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                if (rewardType == "1000g")
                {
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 1000);
                    PlayerPrefs.Save();
                    UpdateCoinAndGas();
                }
                else if (rewardType == "freeDrum")
                {
                    PlayerPrefs.SetInt("getDrum", PlayerPrefs.GetInt("getDrum") + 3);
                    PlayerPrefs.Save();
                    UpdateCoinAndGas();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Opens a store listing through Application.OpenURL.
    /// </summary>
    public void MoreGamesBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    /// <summary>
    /// Does nothing when no "LeaderObj" is found. Otherwise it calls SignIn on that object's Leader
    /// component.
    /// </summary>
    public void SignLeaderBoard()
    {
        GameObject leaderObj = GameObject.Find("LeaderObj");

        if (leaderObj != null)
        {
            leaderObj.GetComponent<Leader>().SignIn();
        }
    }

    /// <summary>
    /// Application.Quit has no effect when running in the Unity Editor.
    /// </summary>
    public void ExitYesBtn()
    {
        Application.Quit();
    }

    /// <summary>
    /// Restores the screen that was open before the back key. The player model is shown again only
    /// if that screen is the main one, which mirrors the back-key handler hiding it.
    /// </summary>
    public void ExitNoBtn()
    {
        OpenCanvasScreen(currentScreenID);

        if (canvas.transform.GetChild(0).gameObject.activeInHierarchy)
            player.SetActive(true);
    }

    #endregion

}
