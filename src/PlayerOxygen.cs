/*
 * Drains oxygen each frame while the tasks are unfinished and refills it once TaskInput reports
 * them done, keeping the oxygen bar in step. While oxygen is at or below zero, the drain is passed
 * on to health as damage. Nothing changes while timeScale is not 1.
 */
using UnityEngine;

public class PlayerOxygen : MonoBehaviour
{
    public int maxOxygen;
    [SerializeField] private float currentOxygen;
    public OxygenBar oxygenBar;
    public float damage;
    public TaskInput taskInput;
    public PlayerHealth playerHealth;
    // Start is called before the first frame update
    void Start()
    {
        currentOxygen = maxOxygen;
        oxygenBar.SetMaxOxygen(maxOxygen);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1f)
        {
            if (taskInput.tasksDone == false)
            {
                ReduceOxygen(damage);
            }
            else
            {
                AddOxygen(damage);
            }
        }

    }

    private void ReduceOxygen(float damage)
    {
        // Damage is a rate per second: with damage 2 and maxOxygen 100, a full tank empties in 50
        // seconds, and after that health falls by 2 per second.
        currentOxygen -= (damage * Time.deltaTime);
        oxygenBar.SetOxygen(currentOxygen);

        if(currentOxygen <= 0)
        {
            playerHealth.TakeDamage(damage * Time.deltaTime);
        }
    }


    private void AddOxygen(float damage)
    {
        // Draining has no lower clamp and can leave oxygen below zero, so refilling starts from 0.
        if(currentOxygen < 0)
        {
            currentOxygen = 0;
        }

        currentOxygen += (damage * Time.deltaTime);
        if(currentOxygen > maxOxygen)
        {
            currentOxygen = maxOxygen;
        }
        oxygenBar.SetOxygen(currentOxygen);
    }
}
