/*
 * Restores a volume slider from PlayerPrefs. When the slider moves, it sets an AudioMixer
 * parameter and saves the new value. The music flag picks the "Music" and "MusicVol" pair, or the
 * "Audio" and "SoundFX" pair for effects.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;
    public Slider slider;
    public float vol;
    public bool MainMenu;
    public bool music;
    float sliderVal;

    // Start is called before the first frame update
    void Start()
    {
        // Both branches load the same key into the slider; MainMenu only changes which field holds
        // the loaded value.
        if (!MainMenu)
        {
            if (music)
            {
                vol = PlayerPrefs.GetFloat("Music");
                slider.value = vol;
            }
            else
            {
                vol = PlayerPrefs.GetFloat("Audio");
                slider.value = vol;
            }

        }
        else
        {
            if (music)
            {
                sliderVal = PlayerPrefs.GetFloat("Music");
                slider.value = sliderVal;
            }
            else
            {
                sliderVal = PlayerPrefs.GetFloat("Audio");
                slider.value = sliderVal;
            }


        }


    }

    public void SetLevel(float sliderValue)
    {
        if (music)
        {
            // Turns the linear slider value into decibels: 1 gives 0 dB, 0.5 about -6 dB and 0.1
            // gives -20 dB.
            vol = Mathf.Log10(sliderValue) * 20;
            sliderVal = vol;
            mixer.SetFloat("MusicVol", vol);
            // The linear value is stored rather than the decibels, so Start can put it back on the
            // slider.
            PlayerPrefs.SetFloat("Music", sliderValue);
        }
        else
        {

            vol = Mathf.Log10(sliderValue) * 20;
            sliderVal = vol;
            mixer.SetFloat("SoundFX", vol);
            PlayerPrefs.SetFloat("Audio", sliderValue);
        }


    }





}
