/*
 * Shows health on a slider. SetMaxHealth fills it to a new top, and SetHealth moves only the
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Health slider.
/// </summary>
public class HealthBar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxHealth(float health)
    {
        slider.maxValue = health;
        slider.value = health;
    }

    public void SetHealth(float health)
    {
        slider.value = health;
    }
}
