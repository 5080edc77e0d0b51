using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks the children of path in order and loops back to the first one.
/// </summary>
public class NPCController : MonoBehaviour
{
    public NavMeshAgent agent;
    public float minDistance = 10f;

    public Animator animator;

    public GameObject path;
    private Transform[] pathPoints;
    public int index = 0;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();

        // Waypoint order follows child order; path needs at least one child, or roam indexes an
        // empty array.
        pathPoints = new Transform[path.transform.childCount];
        for (int i = 0; i<pathPoints.Length; i++)
        {
            pathPoints[i] = path.transform.GetChild(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        roam();
    }
    void roam()
    {
        // Closer than minDistance counts as reached. With 4 points, index goes 3 then 0.
        if (Vector3.Distance(transform.position, pathPoints[index].position) < minDistance)
        {
            if (index + 1 != pathPoints.Length)
            {
                index++;
            }
            else
            {
                index = 0;
            }
        }
        agent.SetDestination(pathPoints[index].position);

        animator.SetFloat("vertical", agent.isStopped ? 0 : 1); //if agent is standing still play the idle animation, if it is moving play walking
    }
}
