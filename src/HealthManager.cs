/*
 * When the FPSPlayer's hitPoints fall below healththreshold, spawns one healthAid at each box
 * position and gives each pickup a reference back here. Pickups call Remove_Box, and once all are
 * gone, spawning is allowed again after 3 s.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {
    public Transform[] boxPositions;
    public int healththreshold;
    public GameObject healthAid;
    FPSPlayer fpsplayer;
    int boxplaced;
    bool spawn;
    void Start()
    {
        fpsplayer = GetComponent<FPSPlayer>();
    }
    void Update()
    {
        if (fpsplayer.hitPoints < healththreshold && !spawn)
        {
                for (var i = 0; i < boxPositions.Length; i++)
                {
                    GameObject healthBox = Instantiate(healthAid, boxPositions[i].transform.position, boxPositions[i].rotation);
                    healthBox.GetComponent<HealthPickup>().Set_Refrence(this);
                    boxplaced++;
                }
                spawn = true;
            }
        }

    public void Remove_Box()
    {
        boxplaced--;
        // With no box positions, spawn becomes true, this count never runs, and it never resets.
        if (boxplaced == 0)
        {
            Invoke("GiveDelay",3);
        }
    }
    void GiveDelay()
    {
        spawn =  false ;
    }
}
