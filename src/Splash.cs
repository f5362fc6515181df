/*
 * Fills this object's Image toward 1 with Lerp, then waits 2 s and loads build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    Image gameName;
    // Use this for initialization
    void Awake()
    {
        gameName = GetComponent<Image>();
    }
    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine(Lazy_loading());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Lazy_loading()
    {
        // Lerp only approaches 1 and never reaches it, so the loop stops at 0.985.
        while (gameName.fillAmount < .985f)
        {
            gameName.fillAmount = Mathf.Lerp(gameName.fillAmount, 1, Time.deltaTime);
            yield return null;
        }

        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(1);
    }
}
