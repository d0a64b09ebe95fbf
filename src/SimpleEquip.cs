/*
 * Shows one weapon model at a time by id and sets the animator's weapon type; the line renderer
 * stays hidden until the first weapon is equipped.
 */
using UnityEngine;

public class SimpleEquip : MonoBehaviour {

    GameObject equipedWeapon;
    public GameObject AK47, M16, shortAutoGun, shotGun, Glok;
    Animator _anim;
    public LineRenderer _lr;

	// Use this for initialization
	void OnEnable () {
        _lr.enabled = false;
        _anim = GetComponent<Animator>();
        _anim.SetInteger("WeaponType_int", 0);
	}
	
	/// <summary>
	/// Hiding all five models first leaves only the chosen one visible after the final activation.
	/// </summary>
	public void equipWeapon(int id) {
        _lr.enabled = true;
        AK47.SetActive(false);
        M16.SetActive(false);
        shotGun.SetActive(false);
        shortAutoGun.SetActive(false);
        Glok.SetActive(false);
        equipedWeapon = getWeapon(id);
        _anim.SetInteger("WeaponType_int", 1);
        getWeapon(id).SetActive(true);
    }

    public GameObject getWeapon(int id)
    {
        // Ids map as 1 Glok, 2 AK47, 3 M16, 4 shotGun and 7 shortAutoGun; any other id, such as 5
        // or 6, gives null.
        switch(id)
        {
            case (1): 
                return Glok;
            case (2):
                return AK47;
            case (3):
                return M16;
            case (4):
                return shotGun;
            case (7):
                return shortAutoGun;
            default: return null;
        }
    }
}
