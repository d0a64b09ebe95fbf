using UnityEngine;

public class ShowLine : MonoBehaviour
{
    LineRenderer lineReader;
	// Use this for initialization
	void Start ()
    {
        lineReader = GetComponent<LineRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        lineReader.SetPosition(0, transform.position);
        // transform.forward is unit length, so the line reaches three units ahead.
        lineReader.SetPosition(1, transform.position + transform.forward + transform.forward + transform.forward);
    }
}
