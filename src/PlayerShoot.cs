/*
 * Fires bullets from firePoint while Fire1 is held, at most one shot per fireRate seconds. Firing
 * is blocked unless timeScale is 1 and blocked while TaskInput reports a repair.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    public Transform firePoint;
    public GameObject bulletPrefab;
    public GameObject upgradedBulletPrefab;
    public float bulletForce = 20f;
    public float fireRate;
    float fireTimer;
    public SetAudioClip setAudioClip;
    public TaskInput taskInput;
    public UpgradesMenu upgradesMenu;

  


    void Update()
    {
        fireTimer -= Time.deltaTime;

        if (Input.GetButton("Fire1")  && Time.timeScale == 1f && fireTimer <= 0 && taskInput.repairing == false)
        {
            setAudioClip.PlayClip(1);
            Shoot();
            // With fireRate 0.25 this allows at most four shots per second.
            fireTimer = fireRate;
        }

    }

    void Shoot()
    {
        GameObject bullet;

        // The upgrades menu's flag picks which prefab is spawned; either prefab needs a Rigidbody
        // for the impulse below.
        if (!upgradesMenu.weaponUpgrade)
        {
            bullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
            
        }
        else
        {
            bullet = Instantiate(upgradedBulletPrefab, firePoint.position, firePoint.rotation);
        }

        Rigidbody rb = bullet.GetComponent<Rigidbody>();
        rb.AddForce(firePoint.forward * bulletForce, ForceMode.Impulse);
    }
}
