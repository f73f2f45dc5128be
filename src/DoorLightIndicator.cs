using UnityEngine;

/// <summary>
/// The lights over door 1 and door 2.
/// </summary>
public class DoorLightIndicator : MonoBehaviour
{
    public Renderer[] doorLight = new Renderer[2];

    public void doorIndicatorGreen(int door)
    {
        doorLight[door - 1].material.color = Color.green;
    }
}
