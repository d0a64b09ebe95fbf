/*
 * On enable, writes the stored best score into this object's Text, leaving the text unchanged if
 * none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMaxScore : MonoBehaviour
{
    // Use this for initialization
    void OnEnable()
    {
        if (PlayerPrefs.HasKey("maxScore"))
        {
            GetComponent<Text>().text = "Your maxScore: " + PlayerPrefs.GetInt("maxScore");
        }
    }
}
