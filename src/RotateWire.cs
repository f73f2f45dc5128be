/*
 * Records whether an object tagged Player is inside this wire's trigger. Puzzle reads PlayerInside
 * to allow turning and sets done to stop it.
 */
using UnityEngine;

public class RotateWire : MonoBehaviour
{
    public bool PlayerInside;
    public bool done;

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player")){
            PlayerInside = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        if(other.CompareTag("Player")){
            PlayerInside = false;
        }
    }


}
