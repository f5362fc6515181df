// Stand-in for the first-person kit's player: only its hit points, which enemy fire takes and
// health pickups give back.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;
}
