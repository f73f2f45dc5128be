/*
 * Reports the player entering or leaving this trigger to TaskEventManager.current, tagging each
 * report with this area's id.
 */
using UnityEngine;

public class TriggerArea : MonoBehaviour
{

    public int id;

    

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) { TaskEventManager.current.TaskTriggerEnter(id); };
        
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) { TaskEventManager.current.TaskTriggerExit(id); };
    }
}
