/*
 * Walks an enemy around its waypoints with a NavMeshAgent. Awake starts a loop that runs every
 * 0.18 s: it sets the agent's destination and speed, picks walk or idle by moveSpeed, and moves on
 * to the next waypoint once within pickNextDestdist. With no waypoints, the enemy plays idle and
 * stays put.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class Petroling : MonoBehaviour
{
    [SerializeField]
    public Transform[] petrolpoints;
    private Transform currWaypoint;
    /// <summary>
    /// Only pickNextDestdist has an initializer, so moveSpeed is 0 unless set in the inspector. At
    /// 0 the walk animation never plays.
    /// </summary>
    public float moveSpeed, pickNextDestdist    = 2.5f;
    private float distanceToWaypoint;
    private int currentPoint;
    NavMeshAgent navagent;
    Animation animation;
    void Awake()
    {
        
        navagent = GetComponent<NavMeshAgent>();
        animation = GetComponent<Animation>();
        if (petrolpoints.Length > 0)
        {
            currWaypoint = petrolpoints[currentPoint];
            StartCoroutine(Startpetroling());
        }
        else
        {
            PlayAnimations(0);
        }
           
    }
    void Update()
    {
        
    }
    IEnumerator Startpetroling()
    {
        while (true)
        {
            if (currWaypoint)
            {
                MoveToDestination(currWaypoint);
                PlayAnimations(moveSpeed);
                distanceToWaypoint =  Vector3.Distance(transform.position, currWaypoint.position);

                // Must be strictly closer than the threshold: at 2.5 exactly with the default, it
                // keeps heading to the same point.
                if (pickNextDestdist > distanceToWaypoint)
                {
                    PickNextPoint();
                }                 
            }
            yield return new WaitForSeconds(.18f);
        }
    }    

    void PlayAnimations(float speed)
    {
        if (speed >0)
        {
            animation.CrossFade("walk");
        }
        else
        {
            animation.CrossFade("idle");
        }
    }

    void MoveToDestination(Transform destination)
    {
        navagent.destination = destination.position;
        navagent.speed = moveSpeed;
        // Turns toward the agent's desired velocity a bit at a time instead of snapping. With no
        // desired velocity there is no direction to turn to, so the enemy keeps its heading.
        if (navagent.desiredVelocity.magnitude > 0)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(navagent.desiredVelocity), Time.deltaTime * 2f);
        }
    }

    void PickNextPoint()
    {
        // With three points the order is 0, 1, 2, then back to 0.
        currentPoint = (currentPoint == petrolpoints.Length - 1) ? 0 : currentPoint + 1;
        currWaypoint = petrolpoints[currentPoint];
    }

  
}
