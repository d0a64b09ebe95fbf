/*
 * Opens two fixed store pages through Application.OpenURL; neither public method keeps state or
 * checks whether the page opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPfunctions : MonoBehaviour
{
    public void showMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void reviewApp()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.zombieshooter");
    }
}
