using UnityEngine;
using CnControls;

public class PlayerShooting : MonoBehaviour
{
    public bool isNoAmmo, needRecharge;
    public int currAmmo, maxAmmo = 30;
    public float damagePerShot = 20;
    public float timeBetweenBullets = 0.15f;
    public float range = 100;
    float timer;

    // Wakes when the weapon is first equipped, with a full magazine.
    void Awake()
    {
        currAmmo = maxAmmo;
    }

    void Update()
    {
        // Set by a purchase in the shop.
        if (needRecharge)
        {
            currAmmo = maxAmmo;
            needRecharge = false;
            isNoAmmo = false;
        }
        timer += Time.deltaTime;
        if (CnInputManager.GetButton("Fire1") && Time.timeScale != 0 && timer >= timeBetweenBullets && currAmmo > 0)
        {
            shoot();
        }
    }

    void shoot()
    {
        timer = 0;
        currAmmo--;
        // The last round blocks the weapon until it is bought again.
        if (currAmmo == 0)
            isNoAmmo = true;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            simpleMobController mob = hit.collider.GetComponent<simpleMobController>();
            if (mob != null)
                mob.setDamage(damagePerShot);
        }
    }
}
