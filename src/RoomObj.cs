/*
 * Fills one row of the room list with id, bet, player count and lock mark, and sets what choosing
 * the row does.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomObj : MonoBehaviour {

    public Text txtIdRoom;
    public Text txtBet;
    public Text txtPlayer;
    public GameObject imgLock;

    public void SetInfoRoom(int roomId, long bet, int currentPlayer, int maxPlayer, int isPassword, int roomType) {
        txtIdRoom.text = roomId.ToString();
        txtBet.text = Utils._toPrettyString(bet);
        txtPlayer.text = currentPlayer + "/" + maxPlayer;
        imgLock.SetActive(isPassword == 1);

        // Choosing the room: a room with a password opens the password input
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => {
            UIManager.instance.id_JoinRoom = roomId;
            if (isPassword == 1) {
                UIManager.instance.btnEnable_PanelNhapMatKhauRoom(roomId);
            } else {
                UIManager.instance.btnJoinRoom_NoPass();
            }
        });
    }
}
