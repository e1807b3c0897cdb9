/*
 * Moves a platform through its waypoints in a loop and carries the player along by parenting.
 * Within 0.1 units of the current waypoint the index advances and wraps to 0. MoveTowards then
 * steps toward that waypoint at speed units per second.
 */
using UnityEngine;

public class MovingPF : MonoBehaviour
{
    [SerializeField]
    private float speed = 2f;

    [SerializeField]
    private GameObject[] waypoints;
    private int currentWaypointIndex = 0;

    // Update is called once per frame
    void Update()
    {
        if(Vector2.Distance(waypoints[currentWaypointIndex].transform.position, transform.position) < 0.1f)
        {
            currentWaypointIndex++;
            if(currentWaypointIndex >= waypoints.Length)
            {
                currentWaypointIndex = 0;
            }
        }

        transform.position = Vector2.MoveTowards(transform.position, waypoints[currentWaypointIndex].transform.position, Time.deltaTime * speed);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            // Parenting makes the player's transform follow the platform; exit clears it.
            collision.gameObject.transform.SetParent(transform);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.transform.SetParent(null);
        }
    }
}
