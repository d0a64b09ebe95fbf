/*
 * Shows the shop canvas and hides the pause and gameplay canvases of a PauseManager on the same
 * object, calling its Pause both when opening and when closing.
 */
using UnityEngine;

public class ShopCore : MonoBehaviour {
    public GameObject shopCanvas;
    PauseManager _pm;

	// Use this for initialization
	void OnEnable ()
    {
        _pm = GetComponent<PauseManager>();       
	}

    public void openShop()
    {
        _pm.Pause();
        shopCanvas.SetActive(true);
        _pm.pauseCanvas.SetActive(false);
        _pm.gamePlayCanvas.SetActive(false);
    }

    public void closeShop()
    {
        _pm.Pause();
        shopCanvas.SetActive(false);
        _pm.pauseCanvas.SetActive(false);        
        _pm.gamePlayCanvas.SetActive(true);
    }
}
