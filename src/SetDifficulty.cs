/*
 * Saves the dropdown's selected index to PlayerPrefs under "Difficulty" each time the selection
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDifficulty : MonoBehaviour
{
    public Dropdown difficulty;

    // Start is called before the first frame update
    void Start()
    {
        difficulty.onValueChanged.AddListener(delegate {
            SaveDifficulty();
        });
    }


    public void SaveDifficulty()
    {
        PlayerPrefs.SetInt("Difficulty", difficulty.value);
        Debug.Log("Difficulty chosen is: " + difficulty.value);
    }

}
