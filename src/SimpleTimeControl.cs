using UnityEngine;

public class SimpleTimeControl : MonoBehaviour
{
    // Use this for initialization
    void OnEnable()
    {
        // Restores normal time, since a pause's zero time scale carries over scene loads.
        Time.timeScale = 1;
    }
}
