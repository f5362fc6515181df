/*
 * Main menu buttons. Start calls InitAllADs, which sets up the ad calls on adstest and shows its
 * banner. Play loads build index 2, the quit button closes the app, and rate opens the store page
 * for this app's identifier. MoreAppsLink only plays the click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenuScene : MonoBehaviour {
    public static bool IsgameStarted = false;
    public AudioClip click;
    // Use this for initialization
    void Start () {
        InitAllADs();
	}
	
	// Update is called once per frame
	void Update () {
       
    }
    public void MoreAppsLink()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
    }
	public void Playbutton(){
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.LoadLevel(2);
    }
    public void Onyesclick(){
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.Quit();
    }
    public void Button_Rateus()
    {
        GetComponent<AudioSource>().PlayOneShot(click);
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public static void InitAllADs()
    {
        adstest.Instance.ShowAdmobBanner();
        adstest.Instance.Init_AppLovin_SDK();
        adstest.Instance.initAdmobInterstitial();
        adstest.Instance.Initunity_videoAd();
        adstest.Instance.InitChartBoost();
    }
}
