/*
 * Runs a wire puzzle. The player stands by an L-shaped wire and presses Space to turn its target
 * rotation by 90 degrees, and the wire eases toward that target each frame. When a wire matches
 * the rotation set for it at start, its segments are coloured, it is marked done and its pointer
 * is hidden. Once every L wire is done, the door unlocks, its light turns green and the next
 * pointer shows. The checks and the easing handle wires 0 and 1 by index.
 */
using UnityEngine;

public class Puzzle : MonoBehaviour
{
    public float rotateSpeed;
    public float[] desiredRotation;
    public Quaternion[] compareRotation;
    public Quaternion[] rotateValue;

    public GameObject[] straightWire;
    public Renderer[] straightWireBefore;
    public Renderer[] straightWireAfter;
    public Renderer[] straight2WireBefore;
    public Renderer[] straight2WireAfter;
    public GameObject[] LshapeWire;
    public Renderer[] rotateWireColor;
    public RotateWire[] rotateWire;
    public Color myColor;
    public DoorLightIndicator doorLightIndicator;
    public TaskPointer taskPointer;

    public bool[] puzzleDone;
    int wireDone;
    public Door door;
    bool shownIndicator;

    TaskInput taskInput;

    float[] calcuDiff;

    // Start is called before the first frame update
    void Start()
    {
        // straightWire is split in order across the four renderer arrays. With lengths 2, 3, 1 and
        // 2 they take indices 0–1, 2–4, 5 and 6–7, so straightWire needs at least as many entries
        // as the four lengths together.
        int i = 0;
        for(int v = 0; v < straightWireBefore.Length; v++){
            straightWireBefore[v] = straightWire[i].GetComponent<Renderer>();
            i += 1;
        }

        for(int v = 0; v < straightWireAfter.Length; v++){
            straightWireAfter[v] = straightWire[i].GetComponent<Renderer>();
            i += 1;
        }

        for(int v = 0; v < straight2WireBefore.Length; v++){
            straight2WireBefore[v] = straightWire[i].GetComponent<Renderer>();
            i += 1;
        }

        for(int v = 0; v < straight2WireAfter.Length; v++){
            straight2WireAfter[v] = straightWire[i].GetComponent<Renderer>();
            i += 1;
        }

        for(int v = 0; v < LshapeWire.Length; v++){
            rotateWireColor[v] = LshapeWire[v].GetComponent<Renderer>();
            rotateWire[v] = LshapeWire[v].GetComponent<RotateWire>();
            // rotateValue is the target the wire eases toward. compareRotation is the start
            // rotation turned by desiredRotation degrees about z, so a desiredRotation of 180
            // needs two Space presses.
            rotateValue[v] = LshapeWire[v].transform.rotation;   
            compareRotation[v] = LshapeWire[v].transform.rotation;
            compareRotation[v] = compareRotation[v] * Quaternion.AngleAxis(desiredRotation[v], Vector3.forward);
        }


        // Case 1 colours the segments that lead into each L wire.
        WireColor(1);

        
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1f)
        {
            RotateWire();
        }
    
    }

    void RotateWire(){
        // The match check runs before this frame's key press is applied.
        RotateCalculation();
        

        for(int i = 0; i < LshapeWire.Length; i++){
             if(rotateWire[i].PlayerInside && rotateWire[i].done == false && Input.GetKeyDown(KeyCode.Space)){
                 rotateValue[i] = rotateValue[i] * Quaternion.AngleAxis(90f,Vector3.forward);
            }
        }

        
    }

    
    void RotateCalculation(){
        // Only the absolute z components of the two quaternions are compared, within 0.00001 here
        // and 0.001 for wire 1. Lerp approaches the target gradually, so the match comes some
        // frames after a turn starts.
        if(puzzleDone[0] == false && rotateWire[0].done == false && Mathf.Abs(Mathf.Abs(compareRotation[0].z) - Mathf.Abs(LshapeWire[0].transform.rotation.z)) < 0.00001f){
            wireDone += 1;
            WireColor(2);
            puzzleDone[0] = true;
            Debug.Log("Open");
            rotateWire[0].done = true;
            taskPointer.HideIndicator(1);


            
        }

        if(puzzleDone[1] == false && rotateWire[1].done == false && Mathf.Abs(Mathf.Abs(LshapeWire[1].transform.rotation.z) - Mathf.Abs(compareRotation[1].z)) < 0.001f){
            wireDone += 1;
            WireColor(3);
            puzzleDone[1] = true;
            Debug.Log("Open");
            rotateWire[1].done = true;
            taskPointer.HideIndicator(2);



            
        }

        // Once both wires are done, this block runs every frame; only the pointer is guarded by
        // shownIndicator.
        if(wireDone == LshapeWire.Length){
            door.UnlockDoor();
            doorLightIndicator.doorIndicatorGreen(1);
            if(shownIndicator == false){
                taskPointer.ShowIndicator(3);
                shownIndicator = true;
            }
        }

        // Lerp with rotateSpeed * Time.deltaTime moves a fixed fraction of the remaining angle
        // each frame, so turning slows as the wire nears its target.
        LshapeWire[0].transform.rotation = Quaternion.Lerp(LshapeWire[0].transform.rotation , rotateValue[0], rotateSpeed * Time.deltaTime);
        LshapeWire[1].transform.rotation = Quaternion.Lerp(LshapeWire[1].transform.rotation , rotateValue[1], rotateSpeed * Time.deltaTime);
    }
   

    /// <summary>
    /// 2 and 3 colour wire 0 and wire 1 together with their following segments; any other value
    /// does nothing.
    /// </summary>
    void WireColor(int i){
        switch(i){
            case 1:
                for(int x = 0; x < straightWireBefore.Length; x++){
                    straightWireBefore[x].material.color = myColor;
                }

                 for(int x = 0; x < straight2WireBefore.Length; x++){
                    straight2WireBefore[x].material.color = myColor;
                }
                break;
            case 2:
                 for(int x = 0; x < straightWireAfter.Length; x++){
                    straightWireAfter[x].material.color = myColor;
                }
                rotateWireColor[0].material.color = myColor;
                break;
            case 3:
                 for(int x = 0; x < straight2WireAfter.Length; x++){
                    straight2WireAfter[x].material.color = myColor;
                }

                rotateWireColor[1].material.color = myColor;
                break;

        }
    }
}
