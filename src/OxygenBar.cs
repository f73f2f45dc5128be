/*
 * Shows oxygen on a slider. SetMaxOxygen fills it to a whole-number top, and SetOxygen moves only
 * the value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Oxygen slider.
/// </summary>
public class OxygenBar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxOxygen(int oxygen)
    {
        slider.maxValue = oxygen;
        slider.value = oxygen;
    }

    public void SetOxygen(float oxygen)
    {
        slider.value = oxygen;
    }
}
