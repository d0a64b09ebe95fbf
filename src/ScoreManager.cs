/*
 * Resets the run score on Awake, loads the stored best score, and writes a new best to PlayerPrefs
 * only while the time scale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    /// <summary>
    /// Static, so the spawner and shop scripts read and change them directly without a reference.
    /// </summary>
    public static int score, totalScore, maxScore;
    public Text text;
    void Awake()
    {
        if (PlayerPrefs.HasKey("maxScore"))
        {
            maxScore = PlayerPrefs.GetInt("maxScore");
        }
        else
            maxScore = 0;
        score = 0;
        totalScore = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0)
        {
            if(score > maxScore)
            {
                maxScore = score;
                PlayerPrefs.SetInt("maxScore", maxScore);
            }
                
        }
        text.text = "Score: " + score;
    }
}
