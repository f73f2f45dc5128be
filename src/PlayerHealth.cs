/*
 * Tracks the player's health, shown on a health bar, and runs one death sequence when health
 * reaches zero. Damage comes from bullet triggers or from other scripts calling TakeDamage. The
 * dead flag lets the sequence start only once. The sequence swaps in a dissolve material, tweens
 * its Dissolver value, moves the camera zoom target, slows time, releases the gun to physics and
 * then opens the lose menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float maxHealth;
    [SerializeField] private float currentHealth;
    public EndGameMenu endGameMenu;
    public HealthBar healthBar;
    public float dissolvertimer;
    public CameraController cameraController;
    public Renderer rendering;
    public Material material;
    public Material material1;
    
    public Rigidbody gun;
    /// <summary>
    /// Set right after the death coroutine starts, so later hits past zero do not start it again.
    /// </summary>
    bool dead;
    

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
        // Puts the death material's Dissolver value back to -1, the value the death tween starts
        // from.
        material1.SetFloat("Dissolver", -1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other){
        if(other.gameObject.CompareTag("Bullet")){
            // Each bullet trigger costs 20 health.
            TakeDamage(20);

            if(currentHealth <= 0 && !dead){
                StartCoroutine(playerDead());
                dead = true;
            }

        }
    }
    
    public void TakeDamage(float damage){
        currentHealth -= damage;
        healthBar.SetHealth(currentHealth);

        if(currentHealth <= 0 && !dead){
            
                StartCoroutine(playerDead());
                dead = true;
        }
    }

    public float currentDissolveValue = -1f;
    IEnumerator playerDead(){
        rendering.material = material1;

        LeanTween.value(gameObject, -1f, 1f, 3f).setOnUpdate((float val) => {
            currentDissolveValue = val;
            rendering.material.SetFloat("Dissolver", currentDissolveValue);
        });

        cameraController.newZoom.y = 6.3f;
        cameraController.newZoom.z = -12f;

        yield return new WaitForSeconds(0.5f);
        // Halving timeScale also halts every script that acts only at timeScale 1, such as oxygen,
        // shooting and task input.
        Time.timeScale = 0.5f;
        gun.isKinematic = false;
        // WaitForSeconds runs on scaled time, so at timeScale 0.5 these 2.5 seconds take 5 real
        // seconds.
        yield return new WaitForSeconds(2.5f);

        endGameMenu.LoseGameMenu();
        Debug.Log("Player Dead");

      
    }



}
