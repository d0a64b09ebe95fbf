/*
 * Holds the player's health, armor, gold and experience, and each frame clamps health and armor
 * into range before redrawing them as fill bars and text. Hits and pickups change the values at
 * any time, and Update tidies them afterwards. Once health reaches zero a flag stops all further
 * updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    public float currHP, maxHP;
    public float currArmor, maxArmor;
    [SerializeField]
    public int goldValue = 5;
    public Text goldValueText;
    public Text expValueText;
    public int expValue;
    public Image hpFillImage, armorFillImage;
    bool isGameOver = false;
    GameObject _referenceSystemsCore;

	
	// Use this for initialization
	void Awake ()
    {
        _referenceSystemsCore = GameObject.Find("SystemsCore");
        currHP = maxHP;
        currArmor = maxArmor;
    }

    void Start()
    {
        goldValueText.text = goldValue.ToString();
        expValueText.text = expValue.ToString();
    }

    void Update ()
    {
        if (isGameOver)
        {
            return;
        }
        if (currHP > maxHP)
            currHP = maxHP;
        if (currHP <= 0)
        {
            currHP = 0;
            isGameOver = true;
        }
        if (currArmor <= 0)
            currArmor = 0;
        if (currArmor > maxArmor)
            currArmor = maxArmor;
        updateArmorBar();
        updateHPBar();
        goldValueText.text = goldValue.ToString();
        expValueText.text = expValue.ToString();
    }

    void updateHPBar()
    {
        hpFillImage.fillAmount = currHP / maxHP;
    }

    void updateArmorBar()
    {
        armorFillImage.fillAmount = currArmor / maxArmor;
    }

    public void setDamage(float damage)
    {
        // Armor takes the whole hit even past zero: 3 armor and 10 damage leaves armor at -7 and
        // health untouched until Update clamps armor to 0.
        if (currArmor <= 0)
        {
            currHP -= damage;
        }
        else
            currArmor -= damage;
    }

    public bool addHP(float hpScores)
    {
        // Accepted while health is at or below max, so 90 of 100 plus 30 gives 120, which Update
        // later clamps to 100.
        if (currHP <= maxHP)
        {
            currHP += hpScores;
            return true;
        }
        else return false;
    }

    public bool addArmor(float armorScores)
    {
        if (currArmor <= maxArmor)
        {
            currArmor += armorScores;
            return true;
        }
        return false;
    }
}
