/*
 * Switches between two sky objects so that exactly one is active, starting with night in Start and
 * then following each setDay call.
 */
using UnityEngine;
using UnitySampleAssets.Characters.FirstPerson;

public class SimpleChangeSky : MonoBehaviour
{

    public GameObject skyNight, skyDay;
    public Light _dl;

    // Use this for initialization
    void Start()
    {
        skyNight.SetActive(true);
        skyDay.SetActive(false);
    }

    public void setDay(bool isDay)
    {
        if (isDay)
        {
            skyNight.SetActive(false);
            skyDay.SetActive(true);
        } else
        {
            skyNight.SetActive(true);
            skyDay.SetActive(false);
        }
    }
}
