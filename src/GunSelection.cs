/*
 * A gun shop with four guns, indexes 0 to 3. Each frame, Update shows the current gun's price and
 * the saved reward, eases the spec bars toward that gun's row in carspecs, and shows Buy or Select
 * based on PlayerPrefs "Car"+index. SelectGunInside swaps the visible model and plays a bounce.
 * BuyButton spends saved reward when there is enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour
{
    public GameObject[] Cars;
    public GameObject[] Specs;
    private int Currentindex;

    public AudioClip buttonClick;
    public Text carselectiontext;
    public Text  totalcashyouhave;
    public Transform buybutton;
    public Transform select;
    public Transform loading;
    public Transform back;
    public Transform left;
    public Transform right;
    private int previous;
    private bool IscurrentGunLocked;
    private int Totalscore;
    private int[] gunPoints;
    /// <summary>
    /// One row per gun and one column per spec bar, so Specs may hold at most 3 bars and the
    /// selectable indexes are 0 to 3.
    /// </summary>
    private float[,] carspecs;
    public Canvas canvas;


    void Start()
    {
        Time.timeScale = 1;
        Totalscore = PlayerPrefs.GetInt("TotalReward");
        gunPoints = new[] {0,100,200,400};
        PlayerPrefs.SetInt("EquipGuns"+Currentindex,1);
        carspecs = new float[4, 3] { { 0.6f, 0.7f, 0.5f }, { 0.7f, 0.8f, 0.7f }, { 0.9f, 0.95f, 0.75f }, { 0.95f, 0.99f, 0.95f } };
        IscurrentGunLocked = false;
        Currentindex = 0;
        // Gun 0 is always owned. A "Car"+index value of 1 means that gun is owned.
        PlayerPrefs.SetInt("Car0", 1);
        AnimateGun(Currentindex);
        canvas = FindObjectOfType<Canvas>();
    }
    void Update()
    {
        
        carselectiontext.text = gunPoints[Currentindex].ToString();
        totalcashyouhave.text = PlayerPrefs.GetInt("TotalReward").ToString();
         for (int i = 0; i < Specs.Length; i++)
        Specs[i].GetComponent<Image>().fillAmount = Mathf.Lerp(Specs[i].GetComponent<Image>().fillAmount, carspecs[Currentindex, i], Time.deltaTime * 4);

        if (PlayerPrefs.GetInt("Car" + Currentindex) == 1)
        {
            IscurrentGunLocked = false;
            select.gameObject.SetActive(true);
            buybutton.gameObject.SetActive(IscurrentGunLocked);
          
        }
        else
        {
            IscurrentGunLocked = true;
            buybutton.gameObject.SetActive(IscurrentGunLocked);
            select.gameObject.SetActive(false);
        }
    }

    public void SelectGunInside(int currentGun)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick);
        Currentindex = currentGun;
        // previous starts at 0, so the first selection hides model 0.
        Cars[previous].gameObject.SetActive(false);
        AnimateGun(currentGun);
        Cars[currentGun].gameObject.SetActive(true);
        previous = currentGun;
    }
    public void SelectButton()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick);
            Application.LoadLevel(3);
    }
    public void BackButton()
    {
        adstest.Instance.HideBannerAd();
        GetComponent<AudioSource>().PlayOneShot(buttonClick);
        Application.LoadLevel(1);
    }
    public void BuyButton()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonClick);
        CheckLocked(Currentindex);
    }

    void CheckLocked(int current)
    {
        // The score must be strictly greater than the price: 200 against a price of 200 buys
        // nothing, while 250 buys it and leaves 50. Totalscore is read in Start and refreshed only
        // after a purchase.
        if (Totalscore > gunPoints[current])
        {
            PlayerPrefs.SetInt("TotalReward", PlayerPrefs.GetInt("TotalReward") - gunPoints[current]);
            Totalscore = PlayerPrefs.GetInt("TotalReward");
            PlayerPrefs.SetInt("Car" + current, 1);
            PlayerPrefs.SetInt("EquipGuns" + current, 1);
        }
    }

    void AnimateGun(int currentGun)
    {
        // Starts each model at a tenth of its size and bounces it up to full size over 0.5 s.
        Cars[currentGun].transform.localScale = new Vector3(.1f, .1f, .1f);
        LeanTween.scale(Cars[currentGun],new Vector3(1f, 1f, 1f), .5f).setEase(LeanTweenType.easeOutBounce);
    }
   
}
