/*
 * Tracks whether an object tagged Player is inside this panel's trigger; Puzzle2 reads the flag
 * when Space is pressed.
 */
using UnityEngine;

public class Puzzle2TriggerArea : MonoBehaviour
{
    public bool playerInside;
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            playerInside = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            playerInside = false;
        }
    }

}
