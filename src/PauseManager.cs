using UnityEngine;

public class PauseManager : MonoBehaviour
{
    public GameObject pauseCanvas, gamePlayCanvas;

    // Stops or restarts time; the pause canvas stands in for the gameplay one while paused.
    public void Pause()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            pauseCanvas.SetActive(false);
            gamePlayCanvas.SetActive(true);
        }
        else
        {
            Time.timeScale = 0;
            gamePlayCanvas.SetActive(false);
            pauseCanvas.SetActive(true);
        }
    }
}
