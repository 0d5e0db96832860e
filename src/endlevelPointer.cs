/*
 * Moves the "Tansy" object along this object's child waypoints as the player advances. Its
 * particle light brightens with distance, and it flips to face its target.
 */
using UnityEngine;

public class endlevelPointer : MonoBehaviour
{
    private Transform player;
    private Transform Tansy; // endlevel pointer

    private Transform[] waypoints;

    private ParticleSystem TansyPS;
    // Use this for initialization
    private void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player").transform;
        Tansy = GameObject.Find("Tansy").transform;

        // Index 0 is this object's own transform, which is why wpIndex starts at 1.
        waypoints = transform.GetComponentsInChildren<Transform>();
        TansyPS = GameObject.Find("Fly_tansy_light").GetComponent<ParticleSystem>();
    }

    int wpIndex = 1;

    // Update is called once per frame
    void Update()
    {
        if (wpIndex < waypoints.Length - 2 && Vector2.Distance(player.position, waypoints[wpIndex + 1].position) < Vector2.Distance(player.position, waypoints[wpIndex].position))
        {
            // Waypoints are taken two at a time. With six entries, the target goes 1, 3, 5 and
            // stays there once it is no longer below Length - 2.
            wpIndex = wpIndex + 2;
            Debug.Log("Tansy wp : " + wpIndex);
        }

        // A target 3 units away gives an emission rate of 30.
        TansyPS.emissionRate = Vector2.Distance(Tansy.position, waypoints[wpIndex].position) * 10;

        if (wpIndex < waypoints.Length)
        {

            //Move faster the farther away the waypoint is
            Tansy.position = Vector2.Lerp(Tansy.position, waypoints[wpIndex].position, Vector2.Distance(Tansy.position, waypoints[wpIndex].position) * Time.deltaTime / 4);


            //kiddo fliiip
            if (Tansy.position.x < waypoints[wpIndex].position.x)
            {
                //fly right
                Tansy.localScale = new Vector2(0.5f, 0.5f);
            }
            else
            {
                //fly left
                Tansy.localScale = new Vector2(-0.5f, 0.5f);
            }




        }

    }
}
