using UnityEngine;

public class ShowLine : MonoBehaviour
{
    LineRenderer lineRenderer;
	// Use this for initialization
	void Start ()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        lineRenderer.SetPosition(0, transform.position);
        // transform.forward is unit length, so the line reaches three units ahead.
        lineRenderer.SetPosition(1, transform.position + transform.forward + transform.forward + transform.forward);
    }
}
