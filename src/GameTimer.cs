/*
 * Counts down a level's time for GameManager. InitTimer stores the duration, and Start_timer
 * records in offset_time the level time at which the countdown ends. Each running frame,
 * TimerCompleted recomputes the elapsed seconds, and Update derives the remaining seconds,
 * displays them and saves the elapsed value. When time runs out, Update starts Failed_Dialog. Time
 * spent between Pause_time and Resume_time is added to pause_time, which pushes the end later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{
    private float offset_time;
    private float start_time;
    private float pause_time;
    private float pause_offset;
    private bool timer_paused;
    private float current_time;
    bool timer_started;
    GameObject timer_text;
    private int remaining_time;
    private void Awake()
    {
        timer_text = GameObject.Find("TimerText");
 
    }
    public void ResetTimer()
    {
        offset_time = 0;
        pause_time = 0;
        pause_offset = 0;
        current_time = 0;
        start_time = 0;
        remaining_time = 0;
        timer_started = false;
        timer_paused = false;
    }

    void Update()
    {
        if (!Constants.isgameover && !Constants.Isgamepaused && timer_started)
        {
            // Integer division with no zero padding: 130 shows "2: 10" and 65 shows "1: 5".
            timer_text.GetComponent<Text>().text = (remaining_time/60).ToString() + ": " + (remaining_time%60).ToString();
            // For example, with start_time 100 and 30 s elapsed, remaining_time is 100 - 30 = 70.
            remaining_time = GameManager.timerPerlevel[GameManager.Instance.currentLevel] - (int)current_time;
            PlayerPrefs.SetInt("MinutesAndSeconds", (int)current_time);
            if (TimerCompleted())
            {
                // Needs the GameManager to sit on the object named "EnemyManager"; the coroutine
                // is started by name.
                GameObject.Find("EnemyManager").GetComponent<GameManager>().StartCoroutine("Failed_Dialog");
            }
        }
    }

    public void InitTimer(int timeDuration)
    {
        // "timeDuration" will be the timer's duration in seconds
        start_time = timeDuration;
    }

    public void Start_timer()
    {
       
        timer_started = true;
        offset_time = start_time + Time.timeSinceLevelLoad;
    }

    public void Pause_time()
    {
      
        timer_paused = true;
        pause_offset = Time.timeSinceLevelLoad;
    }

    public void Resume_time()
    {
       
        timer_paused = false;
        // Paused at 20 and resumed at 26 adds 6 seconds.
        pause_time += Time.timeSinceLevelLoad - pause_offset;
    }

    public bool TimerCompleted()
    {
        if (timer_paused == false && timer_started)
        {
            if (offset_time > Time.timeSinceLevelLoad - pause_time)
            {
                // Example: duration 120, started at level time 2, so offset_time is 122. At 50
                // with 8 paused seconds, 122 > 42, so current_time is 120 - (122 + 8 - 50) = 40.
                current_time = start_time - (offset_time + pause_time - Time.timeSinceLevelLoad);
                return false;
            }

            return true;
        }
        else
            return false;
    }
}
