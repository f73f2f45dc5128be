/*
 * Switches task indicators on and off by enabling or disabling the Target component on each of
 * eight pointer objects. Start caches the eight Targets, hides them all and then shows only
 * indicator 0. After that, other code selects indicators by index through ShowIndicator and
 * HideIndicator.
 */
using UnityEngine;

public class TaskPointer : MonoBehaviour
{
    public GameObject[] pointers = new GameObject[8];

    /// <summary>
    /// Start fills this from pointers, replacing any values assigned in the Inspector.
    /// </summary>
    public Target[] pointerTarget = new Target[8];  

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 8; i++)
        {
            // Each of the eight pointers must be assigned and carry a Target component, because
            // the enable calls dereference the result.
            pointerTarget[i] = pointers[i].GetComponent<Target>();
            HideIndicator(i);
        }

        ShowIndicator(0);
    }

    public void ShowIndicator(int n)
    {
        // An index from 0 to 7 enables that Target; any other value falls to default and changes
        // nothing, though the log line still runs.
        switch (n)
        {
            case 0:
                pointerTarget[0].enabled = true;
                break;
            case 1:
                pointerTarget[1].enabled = true;
                break;
            case 2:
                pointerTarget[2].enabled = true;
                break;
            case 3:
                pointerTarget[3].enabled = true;
                break;
            case 4:
                pointerTarget[4].enabled = true;
                break;
            case 5:
                pointerTarget[5].enabled = true;
                break;
            case 6:
                pointerTarget[6].enabled = true;
                break;
            case 7:
                pointerTarget[7].enabled = true;
                break;
            default:
                break;
        }
        Debug.Log("indicator hid: "+n);
    }

    public void HideIndicator(int n)
    {
        // Does the same as ShowIndicator but disables the Target, and ignores out-of-range indices
        // without logging.
        switch (n)
        {
            case 0:
                pointerTarget[0].enabled = false;
                break;
            case 1:
                pointerTarget[1].enabled = false;
                break;
            case 2:
                pointerTarget[2].enabled = false;
                break;
            case 3:
                pointerTarget[3].enabled = false;
                break;
            case 4:
                pointerTarget[4].enabled = false;
                break;
            case 5:
                pointerTarget[5].enabled = false;
                break;
            case 6:
                pointerTarget[6].enabled = false;
                break;
            case 7:
                pointerTarget[7].enabled = false;
                break;
            default:
                break;
        }
    }
}
