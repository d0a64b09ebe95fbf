/*
 * Loads scene 0 or 1 asynchronously by build index and mirrors the load progress in an image fill
 * each frame while the operation runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

    public Image progressImage;
    public GameObject loadingCanvas;
    AsyncOperation async;

    // Use this for initialization
    void OnEnable () {
        loadingCanvas.SetActive(false);
    }
	
    IEnumerator LoadALevel(int id)
    {
        async = SceneManager.LoadSceneAsync(id);
        while (!async.isDone)
        {
            // Progress runs from 0 to 1, the same range as fillAmount, so it is used without
            // scaling.
            progressImage.fillAmount = async.progress;
            yield return null;
        }
        yield return async;
    }
    
    public void loadMainLevel()
    {
        StartCoroutine(LoadALevel(1));
    }

    public void loadMainMenu()
    {
        StartCoroutine(LoadALevel(0));
    }
}
