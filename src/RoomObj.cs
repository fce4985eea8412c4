using UnityEngine;

public class RoomObj : MonoBehaviour {


    public void SetInfoRoom(int roomId, long bet, int currentPlayer, int maxPlayer, int isPassword, int roomType) {
    }
}
