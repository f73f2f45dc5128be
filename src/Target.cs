using UnityEngine;

/// <summary>
/// A task pointer's target; TaskPointer enables the ones to show.
/// </summary>
public class Target : MonoBehaviour
{
}
