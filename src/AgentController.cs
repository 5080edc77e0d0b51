using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Sends the guide to the player (F) or to a tagged spot (1–6), and draws its route with the line
/// renderer.
/// </summary>
public class AgentController : MonoBehaviour
{
    public NavMeshAgent agent;
    public LineRenderer lineRenderer;

    void Update()
    {
        // Because of else-if, only the first matching key is handled in a frame.
        if (Input.GetKeyDown(KeyCode.F)) //move to player
        {
            MoveToPlayer();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha1)) // Press '1' for destination with tag Destination1
        {
            MoveToDestinationWithTag("Destination1");
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2)) // Press '2' for destination with tag Destination2
        {
            MoveToDestinationWithTag("Destination2");
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3)) // Press '3' for destination with tag Destination3
        {
            MoveToDestinationWithTag("Destination3");
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4)) // Press '4' for destination with tag Destination4
        {
            MoveToDestinationWithTag("Destination4");
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5)) // Press '5' for destination with tag Destination5
        {
            MoveToDestinationWithTag("Destination5");
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6)) // Press '6' for destination with tag Destination6
        {
            MoveToDestinationWithTag("Destination6");
        }
    }

    void MoveToPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            agent.SetDestination(player.transform.position);
            StartCoroutine(DrawPathWhenReady()); // Draw the path to the player
        }
        else
        {
            Debug.LogWarning("Player object not found with the 'Player' tag!");
        }
    }

    void MoveToDestinationWithTag(string tag)
    {
        GameObject[] destinationObjects = GameObject.FindGameObjectsWithTag(tag);
        if (destinationObjects.Length > 0)
        {
            // When several objects share the tag, the rest are ignored.
            GameObject destinationObject = destinationObjects[0]; // Choose the first object with the given tag
            agent.SetDestination(destinationObject.transform.position);
            StartCoroutine(DrawPathWhenReady()); // Draw the path to the destination with the specified tag
        }
        else
        {
            Debug.LogWarning("No destination object found with tag: " + tag);
        }
    }

    // SetDestination works the path out over frames, so it is drawn once ready.
    IEnumerator DrawPathWhenReady()
    {
        while (agent.pathPending) yield return null;
        DrawPath(agent.path);
    }

    void DrawPath(NavMeshPath path)
    {
        // Fewer than two corners cannot form a segment, so any old line is cleared.
        if (path.corners.Length < 2)
        {
            lineRenderer.positionCount = 0; // Clear the previous path
            return;
        }

        lineRenderer.positionCount = path.corners.Length;
        // The corners are world positions, so the renderer is expected to draw in world space.
        lineRenderer.SetPositions(path.corners);
    }
}
