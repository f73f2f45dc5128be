using UnityEngine;

/// <summary>
/// A locked door; unlocking takes it out of the way.
/// </summary>
public class Door : MonoBehaviour
{
    public void UnlockDoor()
    {
        gameObject.SetActive(false);
    }
}
