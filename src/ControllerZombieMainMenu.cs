/*
 * Walks a navigation agent back and forth between two scene objects, switching target once it is
 * within two units of the current one; goToThePoint holds the active target and starts at 2.
 */
using UnityEngine;

public class ControllerZombieMainMenu : MonoBehaviour
{
    public GameObject point1, point2;
    NavMeshAgent _nav;
    /// <summary>
    /// Only 1 and 2 are handled; any other value leaves the agent's destination unchanged.
    /// </summary>
    public int goToThePoint = 2;

    // Use this for initialization
    void Start () {
        _nav = GetComponent<NavMeshAgent>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        switch (goToThePoint)
        {
            case (1):
                _nav.SetDestination(point1.transform.position);
                if (Vector3.Distance(transform.position, point1.transform.position) < 2)
                {
                    goToThePoint = 2;
                }
                break;
            case (2):
                _nav.SetDestination(point2.transform.position);
                if (Vector3.Distance(transform.position, point2.transform.position) < 2)
                {
                    goToThePoint = 1;
                }
                break;
        }
    }
}
