/*
 * Level select screen. PlayerPrefs "levels" counts unlocked levels and defaults to 1. Locks are
 * shown from that index on, and choosing a level shows its kill target. Play saves the choice as
 * "currentLevel", which GameManager reads, and loads a game scene only for unlocked indexes. Two
 * panels slide with the arrow buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
    private int unlocklevel;
    public Transform[] locks;
    public GameObject leftPanal;
    public GameObject rightPanal;
    public GameObject Loading;
    public AudioClip Click;
    public Text levelTarget, score;
    public Sprite lockedImage;
    private int[] enemyPerLevel;
    private int selectedLevel;
    bool rightPanalShown;
    void Start()
    {
        // A missing key reads as 0, and setting it to 1 keeps level 0 open.
        if(PlayerPrefs.GetInt("levels",0) == 0)
        {
            PlayerPrefs.SetInt("levels", 1);
        }
        score.text = PlayerPrefs.GetInt("TotalReward").ToString();
        unlocklevel = PlayerPrefs.GetInt("levels");
        // Has 20 entries, the same length as GameManager.timerPerlevel.
        enemyPerLevel = new[] { 2, 3, 4, 5, 6, 6, 6, 8, 8, 10, 10,10,14,14,12,10,10,14,14,12};
        // selectedLevel is still 0 here, so this shows "Kill 2 terrorists and clear the area".
        levelTarget.text = "Kill " + enemyPerLevel[selectedLevel] + " terrorists and clear the area";
        SetLock();
    }

    /// <summary>
    /// Only records the choice and its target; the lock is checked in Play.
    /// </summary>
    public void CheckLevelIslocked(int t)
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        levelTarget.text = "Kill " + enemyPerLevel[t] + " terrorists and clear the area";
        selectedLevel = t;
    }

    public void Back()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        SceneManager.LoadScene(2);
    }

    public void SetLock()
    {
        {
            // With unlocklevel 3 and 20 locks, this activates locks 3 to 19. Locks 0 to 2 keep
            // their scene state.
            for (int i = unlocklevel; i < locks.Length; i++)
            {
                locks[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// rightPanalShown records which panel is on screen. Both arrows swap the two panels, sliding
    /// one to x 1280 and the other to 0.
    /// </summary>
    public void Left_click()
    {
        if (rightPanalShown == false)
        {
            LeanTween.move(leftPanal.GetComponent<RectTransform>(), new Vector3(1280, 0, 0), .5f);
            LeanTween.move(rightPanal.GetComponent<RectTransform>(), new Vector3(0, 0, 0), .5f);
        }
        else
        {
            LeanTween.move(rightPanal.GetComponent<RectTransform>(), new Vector3(1280, 0, 0), .5f);
            LeanTween.move(leftPanal.GetComponent<RectTransform>(), new Vector3(0, 0, 0), .5f);
        }
        rightPanalShown = !rightPanalShown;
    }

    public void Right_click()
    {
        if (rightPanalShown == true)
        {
            LeanTween.move(rightPanal.GetComponent<RectTransform>(), new Vector3(1280, 0, 0), .5f);
            LeanTween.move(leftPanal.GetComponent<RectTransform>(), new Vector3(0, 0, 0), .5f);
        }
        else
        {
            LeanTween.move(leftPanal.GetComponent<RectTransform>(), new Vector3(1280, 0, 0), .5f);
            LeanTween.move(rightPanal.GetComponent<RectTransform>(), new Vector3(0, 0, 0), .5f);
        }
        rightPanalShown = !rightPanalShown;
    }
    public void Play()
    {
        GetComponent<AudioSource>().PlayOneShot(Click);
        adstest.Instance.ShowAdmobInterstitial();
        adstest.Instance.HideBannerAd();
        // The click and ad calls above run even for a locked choice. With unlocklevel 3, index 2
        // loads and index 3 does nothing more.
        if(selectedLevel < unlocklevel)
        {
            PlayerPrefs.SetInt("currentLevel", selectedLevel);
            Loading.SetActive(true);
            // Indexes 6 and above load build index 5; indexes 0 to 5 load build index 4.
            if (selectedLevel>5)
            {
                SceneManager.LoadScene(5);
            }
            else
            {
                SceneManager.LoadScene(4);
            }
        }
    }
}
