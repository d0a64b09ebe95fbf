/*
 * Exits the application through Application.Quit when its public method is called.
 */
using UnityEngine;

public class SimpleQuit : MonoBehaviour {

    public void simpleQuit()
    {
        Application.Quit();
    }
}
