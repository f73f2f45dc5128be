/*
 * Animates two UI models found by name. Each spins about its local x axis every frame at
 * rotateAmount degrees per second. Each also gets a forward impulse whenever the timer runs out,
 * and the timer then resets to 5 seconds.
 */
using UnityEngine;

public class PlayerUIRotate : MonoBehaviour
{
    public GameObject player , enemy;
    public Rigidbody playerRb, enemyRb;
    public float timerRotate, movementSpeed, rotateAmount;

    // Start is called before the first frame update
    void Start()
    {
        // Resets timeScale to 1, the value other scripts check before they act.
        Time.timeScale = 1f;
        Debug.Log("start running");
        player = GameObject.Find("PlayerModelUI");
        enemy = GameObject.Find("EnemyUI");

        playerRb = player.GetComponent<Rigidbody>();
        enemyRb = enemy.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

        if (timerRotate <= 0)
        {
            playerRb.AddRelativeForce(player.transform.forward * movementSpeed, ForceMode.Impulse);
            enemyRb.AddRelativeForce(enemy.transform.forward * movementSpeed, ForceMode.Impulse);
            timerRotate = 5f;
        }


       player.transform.Rotate((rotateAmount * Time.deltaTime), 0f,0f, Space.Self);
       enemy.transform.Rotate((rotateAmount * Time.deltaTime),0,0,Space.Self);

      
        timerRotate -= Time.deltaTime;
        
    }
}
