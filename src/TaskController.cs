/*
 * Keeps an entered flag for one task station. It listens to TaskEventManager's enter and exit
 * events and reacts only to its own id.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskController : MonoBehaviour
{

    public int id;
    public bool entered;

  

    void Start()
    {
        // TaskEventManager.current is set in that manager's Awake, which must have run before this
        // Start.
        TaskEventManager.current.onTaskTriggerEnter += onTaskEnter;
        TaskEventManager.current.onTaskTriggerExit += onTaskExit;
    }

    void onTaskEnter(int id)
    {
        if(id == this.id)
        {
            Debug.Log("yes id: " + id);
            entered = true;
        }
    }

    void onTaskExit(int id)
    {
        if (id == this.id)
        {
            Debug.Log("Exited id: " + id);
            entered = false;
        }
    }

    /// <summary>
    /// Removes both handlers from the manager's events.
    /// </summary>
    void onTaskExit()
    {
         TaskEventManager.current.onTaskTriggerEnter -= onTaskEnter;
        TaskEventManager.current.onTaskTriggerExit -= onTaskExit;

    }
}
