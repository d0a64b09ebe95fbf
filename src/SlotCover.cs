/*
 * Drives one shop slot for a weapon: on enable it locks the slot if the weapon is active but out
 * of ammo, then shows either the buy or the use button. Buying spends the static score, unlocks
 * the slot and tells the weapon's shooting component to reload.
 */
using UnityEngine;

public class SlotCover : MonoBehaviour {
    public GameObject weapon;
    [SerializeField]
    public int price = 0;
    [SerializeField]
    public bool isBlock = false;
    [SerializeField]
    public int id;
    [SerializeField]
    public GameObject buyButton, useButton, noMoneyPanel;

    // Use this for initialization
    void OnEnable ()
    {
        if(weapon.activeSelf)
        {
            if(weapon.GetComponentInChildren<PlayerShooting>().isNoAmmo)
            {
                isBlock = true;
                weapon.SetActive(false);
            }
            else
            {
                isBlock = false;
            }
        }

        if(isBlock == true)
        {
            buyButton.SetActive(true);
            useButton.SetActive(false);
        }
        else
        {
            buyButton.SetActive(false);
            useButton.SetActive(true);
        }
    }

    public void tryBuyItem()
    {
        // A price equal to the score is enough: with 50 points, a price of 50 leaves 0.
        if(price <= ScoreManager.score)
        {
            ScoreManager.score -= price;
            isBlock = false;
            buyButton.SetActive(false);
            weapon.GetComponentInChildren<PlayerShooting>().needRecharge = true;
            useButton.SetActive(true);
        }
        else
        {
            noMoneyPanel.SetActive(true);
        }
    }
}
