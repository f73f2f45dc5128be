/*
 * Runs a memory puzzle on nine panels. Each round lights some panels yellow for a few seconds. The
 * player then stands on panels and presses Space to toggle them green, and the pick is judged once
 * as many are chosen as were shown. A right pick flashes green, raises panelLevel and starts a
 * round with one more random panel. A wrong pick flashes red and restarts at round one. At level 5
 * the puzzle is done and the door unlocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Puzzle2 : MonoBehaviour
{
    /// <summary>
    /// The loops below use the fixed range 0 to 8, so these arrays need nine entries.
    /// </summary>
    public GameObject[] panel = new GameObject[9];
    public Renderer[] panelColor = new Renderer[9];
    public Puzzle2TriggerArea[] panelTrigger = new Puzzle2TriggerArea[9];
    public bool[] panelChosen = new bool[9];
    public Door door;
    public DoorLightIndicator doorLightIndicator;
    public TaskPointer taskPointer;
    public float timer;
    float timerTemp;
    public int[] arr;
    public int panelLevel;
    public int playerInput;
    public bool NoAreSame = true;
    bool loop;
    bool ShownIndicator;
    public bool done;
    public bool changingColor;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < panel.Length; i++)
        {
            panelColor[i] = panel[i].GetComponent<Renderer>();
            panelTrigger[i] = panel[i].GetComponent<Puzzle2TriggerArea>();
        }

        LoopAllColorToWhite();
        StartCoroutine(lvl1());
    }

    // Update is called once per frame
    void Update()
    {
        
        
        // Input is ignored while a pattern or a result flashes so a pick cannot clash with it.
        if (done == false && changingColor == false && Time.timeScale == 1f)
        {
            CheckPlayerInput();
            CheckPlayerChose();
            CheckPanelTrue();
        }

        finished();
    }

    void CheckPlayerInput()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space toggles every panel whose trigger currently holds the player.
            for (int i = 0; i <= 8; i++)
            {
                if (panelTrigger[i].playerInside && panelChosen[i] == false)
                {
                    panelChosen[i] = true;
                    ColorToGreen(i);
                }
                else if (panelTrigger[i].playerInside && panelChosen[i] == true)
                {
                    panelChosen[i] = false;
                    ColorToWhite(i);
                }
            }
        }
    }

    void CheckPanelTrue()
    {
        int point = 0;
        for (int i = 0; i < 9; i++)
        {

            if (panelChosen[i])
            {
                point += 1;
            }
            // playerInput ends as the number of panels currently chosen.
            playerInput = point;
        }
    }

    IEnumerator lvl1()
    {
        
        // Set before the first yield, so Update already skips input on the next frame.
        changingColor = true;
        // Round one always uses a single fixed panel, index 4.
        arr = new int[panelLevel + 1];
        arr[0] = 4;
        LoopColorToYellow();

        yield return new WaitForSeconds(3f);
        LoopColorToWhite();
        changingColor = false;
    }

    IEnumerator lvl2()
    {
        taskPointer.HideIndicator(5);
        changingColor = true;
        StopCoroutine(lvl1());
        // Later rounds draw panelLevel + 1 distinct random panels, so lvl2 shows 2 panels and lvl5
        // shows 5.
        GetRandomNos();
        LoopColorToYellow();

        yield return new WaitForSeconds(2f);
        LoopColorToWhite();

        changingColor = false;
    }

    IEnumerator lvl3()
    {
        changingColor = true;
        
        StopCoroutine(lvl2());
        GetRandomNos();
        LoopColorToYellow();

        yield return new WaitForSeconds(2f);
        LoopColorToWhite();
        changingColor = false;
    }

    IEnumerator lvl4()
    {
        changingColor = true;
        
        StopCoroutine(lvl3());
        GetRandomNos();
        LoopColorToYellow();

        yield return new WaitForSeconds(2f);
        LoopColorToWhite();

        changingColor = false;
    }

    IEnumerator lvl5()
    {
        changingColor = true;
        
        StopCoroutine(lvl4());
        GetRandomNos();
        LoopColorToYellow();

        yield return new WaitForSeconds(2f);
        LoopColorToWhite();
        changingColor = false;

    }


    void CheckPlayerChose()
    {
        Debug.Log("0");
        // Judging waits until exactly as many panels are chosen as are shown.
        if (playerInput == panelLevel + 1)
        {
            Debug.Log("1");
            // Shown panels are distinct and the counts are equal, so all shown panels being chosen
            // means no extra panel was picked.
            if (CheckPanelChosen())
            {
                // The selection stays chosen until the coroutine's colour calls clear it, and
                // changingColor stops input meanwhile.
                StartCoroutine(correctPanel());
            }
            else
            {
                StartCoroutine(wrongPanel());
               
            }
        }
    }

    void finished()
    {
        // After the fifth correct round panelLevel is 5, so from then on this block repeats each
        // frame; only taskPointer is guarded by ShownIndicator.
        if (panelLevel >= 5)
        {
            done = true;
            LoopAllColorToGreen();
            door.UnlockDoor();
            doorLightIndicator.doorIndicatorGreen(2);
            if(ShownIndicator == false){
                taskPointer.ShowIndicator(6);
                ShownIndicator = true;
            }
        }
    }

    IEnumerator wrongPanel()
    {
        // Flashing red also clears every chosen flag, through ColorToRed and ColorToWhite.
        changingColor = true;
        LoopAllColorToRed();
        yield return new WaitForSeconds(0.2f);
        LoopAllColorToWhite();
        LoopAllColorToRed();
        yield return new WaitForSeconds(1f);
        LoopAllColorToWhite();


        // A wrong answer restarts at the first round, the fixed panel 4.
        panelLevel = 0;
        StartCoroutine(lvl1());
    }

    IEnumerator correctPanel()
    {
        changingColor = true;
        // Incremented before the switch: after round one, level 0 becomes 1 and case 2 starts
        // lvl2. After lvl5 it becomes 5, no case matches and finished takes over.
        panelLevel++;
        LoopAllColorToGreen();
        yield return new WaitForSeconds(0.2f);
        LoopAllColorToWhite();
        LoopAllColorToGreen();
        yield return new WaitForSeconds(1f);
        LoopAllColorToWhite();
       

        switch (panelLevel + 1)
        {
            case 2:
                StartCoroutine(lvl2());
                break;
            case 3:
                StartCoroutine(lvl3());
                break;
            case 4:
                StartCoroutine(lvl4());
                break;
            case 5:
                StartCoroutine(lvl5());
                break;

        }
    }

    bool CheckPanelChosen()
    {

        // arr holds panelLevel + 1 entries, so this visits each shown panel once.
        for (int i = 0; i != panelLevel + 1; i++)
        {
            if (panelChosen[arr[i]] == false)
            {
                return false;
            }
        }
        return true;
    }

    void GetRandomNos()
    {
        // Filled with -1 first, so CheckSameNo treats no panel as already taken.
        arr = new int[panelLevel + 1];
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = -1;
        }
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = NewRandomNo();
            Debug.Log(i + " " + arr[i]);
        }
    }

    int NewRandomNo()
    {

        int temp = 10;

        NoAreSame = true;

        // Draws again until the number matches no entry of arr. With nine panels and at most five
        // entries, a free panel always exists.
        while (NoAreSame)
        {
            temp = GenerateNo();
            CheckSameNo(temp);
        }

        return temp;
    }


    void CheckSameNo(int temp)
    {

        // NoAreSame ends true only when some entry equals temp, since a match breaks out before a
        // later mismatch can reset it.
        for (int i = 0; i < arr.Length; i++)
        {
            if (temp == arr[i])
            {
                NoAreSame = true;
                break;
            }
            else
            {
                NoAreSame = false;
            }
        }

    }

    int GenerateNo()
    {
        // Integer Range excludes the upper bound, so this gives 0 to 8.
        return UnityEngine.Random.Range(0, 9);
    }

    void ColorToGreen(int i)
    {
        panelColor[i].material.color = Color.green;
    }

    void ColorToYellow(int i)
    {
        panelColor[i].material.color = Color.yellow;
    }

    void ColorToWhite(int i)
    {
        panelColor[i].material.color = Color.white;
        // Turning a panel white or red also unselects it, while turning it green does not select
        // it.
        panelChosen[i] = false;
    }

    void ColorToRed(int i)
    {
        panelColor[i].material.color = Color.red;
        panelChosen[i] = false;
    }

    void LoopColorToWhite()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToWhite(arr[i]);
        }
    }

    void LoopColorToGreen()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToGreen(arr[i]);
        }
    }

    void LoopColorToRed()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToRed(arr[i]);
        }
    }

    void LoopColorToYellow()
    {
        for (int i = 0; i < arr.Length; i++)
        {
            ColorToYellow(arr[i]);
        }
    }

    void LoopAllColorToRed()
    {
        for (int i = 0; i < 9; i++)
        {
            ColorToRed(i);
        }
    }

    void LoopAllColorToGreen()
    {
        for (int i = 0; i < 9; i++)
        {
            ColorToGreen(i);
        }
    }

    void LoopAllColorToWhite()
    {
        for (int i = 0; i < 9; i++)
        {
            ColorToWhite(i);
        }
    }
}
