/*
 * Writes the current static score into this object's Text on enable and whenever updateScore is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowScore : MonoBehaviour
{
    // Use this for initialization
    void OnEnable ()
    {
        GetComponent<Text>().text = "Score: " + ScoreManager.score;
	}
	
    public void updateScore()
    {
        GetComponent<Text>().text = "Score: " + ScoreManager.score;
    }
}
