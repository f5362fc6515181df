// Stand-in for the first-person kit's health pickup: taking it gives the player its hit points,
// tells its HealthManager that the box is gone and destroys it.
using System;
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
    public float healthToAdd = 25;
    HealthManager manager;

    public void Set_Refrence(HealthManager healthManager)
    {
        manager = healthManager;
    }

    public void PickUpItem(FPSPlayer player)
    {
        player.hitPoints = Math.Min(100, player.hitPoints + healthToAdd);
        manager.Remove_Box();
        Destroy(gameObject);
    }
}
