/*
 * Runs one level. Start reads the saved level index, hooks up the pause, resume, restart,
 * main-menu and next buttons, and creates a GameTimer with that level's duration from
 * timerPerlevel. While the game is neither over nor paused, Update copies the kill counts from
 * Enemy.Instance into the kill label. Once the dead count equals the total, it schedules the win
 * dialog three seconds later. The timer starts the Failed_Dialog coroutine. Headshot and coin
 * effects spawn copies of effectImage and add to counters, and Score_Board writes those counters
 * into the end dialog and adds the coins to the saved reward.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    public Button Restart_gameOver, Mainmenu_gameover, Mainmenu_pause, Restart_gamepause, Next_button, Resume_button, Pause_button;
    [SerializeField]
    public Text text_kill, game_overTimer, game_overHeadShot, game_overTotolKill, game_overReward;
    [SerializeField]
    public GameObject game_pause_dialog, game_over_dialog, game_over_dialog_image,loading,effectImage,uiCanvas,waveIndicator;
    private GameObject cacheHeadShot,cacheCoins;
    private GameObject timer;
    [SerializeField]
    public Sprite headshotImg, threecoinsImage, sixcoinsImage, ninecoinsImage, levelFailedImage;

    private RectTransform effectRect;

    [SerializeField]
    public AudioClip button_clicksound;
   
    protected AudioSource click_source;
   
    [NonSerialized]
    public int currentLevel;

    private int totalHeadShots, totalCoins, totalKill;
   
    /// <summary>
    /// Filled in Start and read every frame by GameTimer, using currentLevel as the index, so it
    /// stays null until a GameManager has started. Its 20 entries cover level indexes 0 to 19;
    /// index 4, for example, gives 200 seconds.
    /// </summary>
    public static int[] timerPerlevel = null;

    bool showad;
    static GameManager _instance;
   
    /// <summary>
    /// These flags are static, and statics keep their values across scene loads, so they are
    /// cleared here or a restarted level would begin already over or paused.
    /// </summary>
    void Awake()
    {
        Constants.isgameover = false;
        Constants.Isgamepaused = false;
        GlobalVariables.targetVisible = false;
        adstest.Instance.HideBannerAd();
    }
 
    /// <summary>
    /// Caches the first GameManager found in the scene. If none exists it returns null and searches
    /// again on the next call.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(
                        typeof(GameManager)) as GameManager;
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }
    void Start()
    {
        // Pause and failure set timeScale to 0, and that value carries over into a reloaded scene.
        // Restart does not reset it, so this line does.
        Time.timeScale = 1;
        // A missing key reads as 0, so a fresh install plays index 0.
        currentLevel = PlayerPrefs.GetInt("currentLevel");
        click_source = this.gameObject.AddComponent<AudioSource>();
        click_source.rolloffMode = AudioRolloffMode.Linear;
        // The panel must be active under this exact name when Start runs, or effectRect stays
        // unset and every effect call fails.
        effectRect = GameObject.Find("EffectsPanal").GetComponent<RectTransform>();
        timerPerlevel = new[] { 100, 120, 140, 160, 200, 240, 280, 320, 360, 400, 400, 440, 480, 520, 560, 400, 440, 480, 520, 560 };
        Pause_button.onClick.AddListener(() => { Pause_buttonclick(); });
        Resume_button.onClick.AddListener(() => { Resume_buttonclick(); });
        Mainmenu_pause.onClick.AddListener(() => { Mainmenu_buttonClick(); });
        Mainmenu_gameover.onClick.AddListener(() => { Mainmenu_buttonClick(); });
        Restart_gameOver.onClick.AddListener(() => { Restart_buttonclick(); });
        Restart_gamepause.onClick.AddListener(() => { Restart_buttonclick(); });
        Next_button.onClick.AddListener(() => { Next_buttonClick(); });
        timer = new GameObject("Missiontime");
        gametimerRef = timer.AddComponent<GameTimer>();
        // InitTimer must run before Start_timer, because Start_timer computes the end time from
        // the duration set here.
        gametimerRef.InitTimer(timerPerlevel[currentLevel]);
        gametimerRef.Start_timer();
        adstest.Instance.HideBannerAd();
    }
  
    void StartTheGame()
    {
        Time.timeScale = 1;
    }
    void Update()
    {
        if (!Constants.isgameover && !Constants.Isgamepaused)
        {
            ShowTargets_OnGame(Enemy.Instance.TotalDied, Enemy.Instance.TotalEnemies);
        }
    }
    private GameTimer gametimerRef; //reference for other public calls

    /// <summary>
    /// WaitForSeconds counts scaled time, so the 3-second delay runs while play continues. Only
    /// after it does the dialog appear and time stop. Unlike the win path, this hides child 0 of
    /// the dialog's third child.
    /// </summary>
    public IEnumerator Failed_Dialog()
    {
        yield return new WaitForSeconds(3);
        game_over_dialog.SetActive(true);
        Score_Board();
        game_over_dialog_image.GetComponent<Image>().sprite = levelFailedImage;
        Constants.isgameover = true;
        Time.timeScale = 0;
        game_over_dialog.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
        StartCoroutine(adstest.Instance.Show_unity_videoAd());
    }
    public void Resume_buttonclick()
    {
        Constants.Isgamepaused = false;
        adstest.Instance.HideBannerAd();
        game_pause_dialog.SetActive(false);
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Reloading the active scene rebuilds every object in it, and this component's Start then
    /// resets timeScale and the counters.
    /// </summary>
    public void Restart_buttonclick()
    {
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Next_buttonClick()
    {
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        adstest.Instance.ShowChartBoost();
        // This is the same build index that GunSelection.SelectButton loads.
        SceneManager.LoadScene(3);
    }
    public void Mainmenu_buttonClick()
    {
        // timeScale may still be 0 from pause or failure, and it would carry into the next scene.
        Time.timeScale = 1;
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
        adstest.Instance.Show_Applovin_interstitial();
        adstest.Instance.ShowAdmobBanner();
        SceneManager.LoadScene("GunSelection");
    }
   
    public void Pause_buttonclick()
    {
        adstest.Instance.ShowAdmobInterstitial();
        // This flag also stops GameTimer.Update, so the countdown display and failure check halt
        // while paused.
        Constants.Isgamepaused = true;
        game_pause_dialog.SetActive(true);
        Time.timeScale = 0;
        click_source.GetComponent<AudioSource>().PlayOneShot(button_clicksound);
    }
   
    void ShowTargets_OnGame(int died, int totalEnemies)
    {
       
        // With 3 of 5 enemies dead, the label reads "3 / 5".
        text_kill.text = died.ToString() + " / " + totalEnemies.ToString();
        totalKill = died;

        // isgameover is set in the same call, so Update stops calling this and the Invoke is
        // scheduled only once.
        if (died == totalEnemies)
        {
            Invoke("CreateDelay_GameComplete", 3f);
            Constants.isgameover = true;
        }

    }
    void CreateDelay_GameComplete()
    {
        game_over_dialog.SetActive(true);
        Score_Board();
        // "levels" is the count of unlocked levels, and LevelSelectionScript lets any index below
        // it be played. Example: finishing index 2 with levels 3 gives 3 <= 3, so levels becomes 4
        // and unlocks index 3. Replaying index 0 with levels 3 gives 3 <= 1, so nothing changes.
        if (PlayerPrefs.GetInt("levels",1) <= PlayerPrefs.GetInt("currentLevel") + 1)
        {
            PlayerPrefs.SetInt("levels", PlayerPrefs.GetInt("levels", 1) + 1);
        }
        if (PlayerPrefs.GetInt("levels") >= 19)
        {
            game_over_dialog.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        StartCoroutine(adstest.Instance.Show_unity_videoAd());
    }

    public void ShowHeadShotEffect()
    {
        totalHeadShots++;
        // A destroyed Unity object compares equal to null, so this is true only while the last
        // coin effect is still alive. The headshot effect is then delayed 0.9 s by GiveDelay.
        if (cacheCoins != null)
        {
            StartCoroutine(GiveDelay());
            return;
        }
        cacheHeadShot = Instantiate(effectImage, effectImage.transform.position, effectImage.transform.rotation);
        cacheHeadShot.GetComponent<Image>().sprite = headshotImg;
        cacheHeadShot.transform.SetParent(effectRect.transform, false);
        // The clone is destroyed after its animation clip's length.
        Destroy(cacheHeadShot, cacheHeadShot.GetComponent<Animation>().clip.length);
    }

   public void ShowCoinsEffect(int points)
    {
        cacheCoins = Instantiate(effectImage, effectImage.transform.position, effectImage.transform.rotation);
        cacheCoins.transform.SetParent(effectRect.transform, false);
        // Only 3, 6 and 9 set a sprite and add coins; any other value still spawns the effect with
        // effectImage's own sprite. Example: a 6 then a 9 leave totalCoins at 15.
        switch (points)
        {
            case 3:
                cacheCoins.GetComponent<Image>().sprite = threecoinsImage;
                totalCoins = totalCoins + 3;
                break;
            case 6:
                cacheCoins.GetComponent<Image>().sprite = sixcoinsImage;
                totalCoins = totalCoins + 6;
                break;
            case 9:
                cacheCoins.GetComponent<Image>().sprite = ninecoinsImage;
                totalCoins = totalCoins + 9;
                break;
        }
        Destroy(cacheCoins, cacheCoins.GetComponent<Animation>().clip.length);
    }

    IEnumerator GiveDelay()
    {
        yield return new WaitForSeconds(.9f);
        cacheHeadShot = Instantiate(effectImage, effectImage.transform.position, effectImage.transform.rotation);
        cacheHeadShot.GetComponent<Image>().sprite = headshotImg;
        cacheHeadShot.transform.SetParent(effectRect.transform, false);
        cacheHeadShot.GetComponent<Animation>().Play();
        Destroy(cacheHeadShot, cacheHeadShot.GetComponent<Animation>().clip.length);
    }

    public void ShowEnemyWave()
    {

        // Nothing is shown here. The callback is stored in Enemy.gameStartAction, and whoever
        // calls it passes the wave number t: t = 2 shows "WAVE2", tweens the indicator to x 900
        // over 4 s, then starts the enemies.
        Action<int> OnStart = delegate(int t) {
            waveIndicator.transform.GetChild(0).GetComponent<Text>().text = "WAVE" + t;
            LeanTween.move(waveIndicator.GetComponent<RectTransform>(), new Vector3(900, 0, 0), 4).setOnComplete(() =>
             {
                 Enemy.Instance.StartAction();
                 // Moving the indicator back to x -900 lets the next wave's tween slide it across
                 // again.
                 waveIndicator.GetComponent<RectTransform>().anchoredPosition = new Vector3(-900, 0, 0);
             });
        };

        Enemy.gameStartAction = OnStart;

    }

    void Score_Board()
    {
        // "MinutesAndSeconds" holds the elapsed whole seconds that GameTimer saves every frame.
        game_overTimer.text = PlayerPrefs.GetInt("MinutesAndSeconds").ToString()+ " Sec";
        game_overHeadShot.text = totalHeadShots.ToString();
        game_overReward.text = totalCoins.ToString();
        game_overTotolKill.text = totalKill.ToString();

        // Adds this run's coins to the saved total; for example, 40 saved plus 15 earned gives 55.
        PlayerPrefs.SetInt("TotalReward", PlayerPrefs.GetInt("TotalReward") + totalCoins);
        print(PlayerPrefs.GetInt("TotalReward"));
    }
}
