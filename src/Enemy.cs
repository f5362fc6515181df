using System;
using UnityEngine;

/// <summary>
/// The mission's enemy manager, on the EnemyManager object beside GameManager. Each of its waves
/// holds one wave's enemies as children and stays inactive until that wave starts. GameManager
/// reads the kill count from here and hands back the action that starts a wave.
/// </summary>
public class Enemy : MonoBehaviour
{
    public static Action<int> gameStartAction;
    public GameObject[] waves;
    [NonSerialized]
    public int TotalEnemies, TotalDied;
    private int currentWave, waveEnd;
    static Enemy _instance;

    public static Enemy Instance
    {
        get
        {
            // The first call finds the Enemy in the scene and keeps it for later calls.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Enemy)) as Enemy;
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Every enemy of every wave is counted before GameManager's first Update compares kills.
        foreach (GameObject wave in waves)
        {
            TotalEnemies += wave.transform.childCount;
        }
    }

    void Start()
    {
        GameManager.Instance.ShowEnemyWave();
        gameStartAction(1);
    }

    public void StartAction()
    {
        waves[currentWave].SetActive(true);
        waveEnd += waves[currentWave].transform.childCount;
    }

    /// <summary>
    /// The player killed this enemy. Each kill pays 3 coins a wave number, and a kill that clears
    /// a wave with another after it starts that wave.
    /// </summary>
    public void EnemyKilled(GameObject enemy, bool headShot)
    {
        Destroy(enemy);
        TotalDied++;
        GameManager.Instance.ShowCoinsEffect(3 * (currentWave + 1));
        if (headShot)
        {
            GameManager.Instance.ShowHeadShotEffect();
        }
        if (TotalDied == waveEnd && currentWave + 1 < waves.Length)
        {
            currentWave++;
            gameStartAction(currentWave + 1);
        }
    }
}
