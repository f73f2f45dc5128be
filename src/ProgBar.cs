/*
 * Drives a UI slider as a task progress bar and flags it full once the accumulated value reaches
 * 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgBar : MonoBehaviour
{
    public Slider slider;
    public float currentProgBar;
    public bool progBarFull;


    public void SetMaxProgBar(int maxProgBar)
    {
        slider.maxValue = maxProgBar;
        slider.value = maxProgBar;
    }

    public void SetProgBar(float speed)
    {
        // The value grows by speed per second; the full check uses 100 whatever the slider's
        // maxValue is.
        currentProgBar += speed * Time.deltaTime;
        slider.value = currentProgBar;

        if(currentProgBar >= 100)
        {
            progBarFull = true;
        }
    }
}
