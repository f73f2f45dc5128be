/*
 * Works out which of three rooms the player is in from two boundary points and shows that number
 * in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomIndicator : MonoBehaviour
{
    public Transform[] roomPoints;
    public Transform player;
    public int roomNumber = 1;
    public Text roomIndicator;
    
    void Start()
    {
        CheckRoomNo();
    }

    public void CheckRoomNo(){

        // Past roomPoints[1] on z is room 3 whatever x is. Otherwise, left of roomPoints[0] on x
        // is room 2, and anything else is room 1.
        if(player.position.x < roomPoints[0].position.x && !(player.position.z > roomPoints[1].position.z)){
            roomNumber = 2;
        }
        else if(player.position.z > roomPoints[1].position.z)
        {
            roomNumber = 3;
        }
        else
        {
            roomNumber = 1;
        }

        RoomToText();
    }

    
    public void RoomToText()
    {
        roomIndicator.text = roomNumber.ToString("0");
    }
}
