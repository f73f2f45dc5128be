/*
 * Runs the repair stations: holding Space at a station fills its progress bar and adds score. Each
 * full bar among the first two opens a puzzle and moves the task pointers. With both full,
 * tasksDone is set, which enables the radio station and makes PlayerOxygen refill. Filling the
 * radio bar opens the win menu. repairing is set while a bar fills, and PlayerShoot reads it to
 * block firing.
 */
using UnityEngine;

public class TaskInput : MonoBehaviour
{
    public GameObject[] taskControllerArray;
    /// <summary>
    /// Field initializers run before taskCount could change, so these arrays use the value 3.
    /// </summary>
    public TaskController[] taskControllerScript = new TaskController[taskCount];
    public ProgBar[] taskBarSlider = new ProgBar[taskCount];
    public GameObject[] RepairAnims;
    public MeshRenderer[] RepairAnimsRenderer = new MeshRenderer[taskCount];
    /// <summary>
    /// CheckTaskCompletion activates these two puzzles in order as bars fill.
    /// </summary>
    public GameObject[] puzzle = new GameObject[2];
    public ScoreCounter scoreCounter;
    public EndGameMenu endGameMenu;
    public float taskBarSpeed;
    public float addScore;
    public bool repairing;
    public bool tasksDone;
    public bool allTasksDone;
    public TaskPointer taskPointer;
    public static int taskCount = 3;


    void Start()
    {
        for(int i = 0; i < taskCount; i++)
        {
        taskControllerScript[i] = taskControllerArray[i].GetComponent<TaskController>();
            RepairAnimsRenderer[i] = RepairAnims[i].GetComponent<MeshRenderer>();
        }
    }

    void Update()
    {

        if(Time.timeScale == 1f){
            Task();
            if(tasksDone)
            {
             RadioTask();
            }


        }
    }

    public void Task(){
        // taskCount - 2 is 1, so this covers only stations 0 and 1; station 2 is RadioTask.
        // repairing holds if any station is being repaired.
        repairing = false;
        for(int i = taskCount - 2; i >= 0; i--)
            {

             if (Input.GetKey(KeyCode.Space))
            {
                if (taskControllerScript[i].entered == true && taskBarSlider[i].progBarFull == false)
                {
                    // Bars fill at taskBarSpeed per second and count as full at 100, so a speed of
                    // 20 needs 5 seconds of holding.
                    taskBarSlider[i].SetProgBar(taskBarSpeed);
                    // Score grows along with the fill, at addScore * taskBarSpeed points per
                    // second.
                    scoreCounter.AddScore(addScore * taskBarSpeed * Time.deltaTime);
                    repairing = true;
                    RepairAnimsRenderer[i].enabled = true;

                }
                else
                {
                    RepairAnimsRenderer[i].enabled = false;

                }
            }
            else
            {
                repairing = false;
                RepairAnimsRenderer[i].enabled = false;
            }

            }

        CheckTaskCompletion();
        
    }

    public void RadioTask()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            if (taskControllerScript[2].entered == true && taskBarSlider[2].progBarFull == false)
            {
                taskBarSlider[2].SetProgBar(taskBarSpeed);
                scoreCounter.AddScore(addScore * taskBarSpeed * Time.deltaTime);
                repairing = true; 
                 RepairAnimsRenderer[2].enabled = true;
            }

            // Once the radio bar is full, every frame with Space held calls WinGameMenu again.
            if (taskBarSlider[2].progBarFull == true)
            {
                allTasksDone = true;
                Debug.Log("Game End");
                endGameMenu.WinGameMenu();
            }
        }

        else
        {
            repairing = false;
             RepairAnimsRenderer[2].enabled = false;
        }
    }

    public void CheckTaskCompletion(){
        int barsFull = 0;
        // Counts full bars over the same two stations that Task fills.
        for(int n = taskCount-2; n >= 0; n-- )
            {
            if (taskBarSlider[n].progBarFull == true)
            {
                barsFull += 1;
            }
        }

        switch(barsFull){
            case 1:
                // The activeSelf check lets each branch act once, although this switch is reached
                // every frame.
                if(puzzle[0].activeSelf == false){
                    puzzle[0].SetActive(true);
                    taskPointer.HideIndicator(0);
                    taskPointer.ShowIndicator(1);
                    taskPointer.ShowIndicator(2);
                }
                break;
            case 2:
                if(puzzle[1].activeSelf == false){
                    puzzle[1].SetActive(true);
                    taskPointer.HideIndicator(4);
                    taskPointer.ShowIndicator(5);
                    tasksDone = true;
                }
                break;


        }
    }
}
