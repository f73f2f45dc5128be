using UnityEngine;

/// <summary>
/// Single shared hub that raises task trigger events by id.
/// </summary>
public class TaskEventManager : MonoBehaviour
{
    public static TaskEventManager current;

    private void Awake()
    {
        // The last one to wake replaces any earlier instance.
        current = this;
    }

    public event System.Action<int> onTaskTriggerEnter;//event notification
    public void TaskTriggerEnter(int id) //executer
    {
        if (onTaskTriggerEnter != null)//check anyone listen to notification
        {
            onTaskTriggerEnter(id);
        }
    }

    public event System.Action<int> onTaskTriggerExit;//event notification
    public void TaskTriggerExit(int id) //executer
    {
        if (onTaskTriggerExit != null)//check anyone listen to notification
        {
            onTaskTriggerExit(id);
        }
    }
}
