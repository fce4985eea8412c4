/*
 * Drives the lobby screens for the card games and hands each button press to a game manager. Game
 * buttons set gameType and roomType, fill the title and the gold/silver markers, then open
 * panelSelectRoom and ask for the room list. Later presses (create, refresh, join, back, kick,
 * leave) read those two fields to pick ThreeTreesManager for either three-card type or
 * XiDachManager for Xì Dzách, and any other gameType skips the manager call. bet_CreateRoom and
 * id_JoinRoom carry choices from one button to the next, and the report form sends a "user_report"
 * event whose reply OnReport receives.
 */
using BestHTTP.SocketIO;
using DG.Tweening;
using Facebook.Unity;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public static UIManager instance = new UIManager();

	public Text txtLog;

	/// <summary>
	/// roomType 0 goes with the gold marker and VIP titles, 1 with the silver marker; gameType
	/// holds one of the Constant.GAME_TYPE values or 27.
	/// </summary>
	public int gameType;
	public int roomType;
	/// <summary>
	/// Room id used by both join buttons; btnJoinRoom_Pass overwrites it from the id box.
	/// </summary>
	public int id_JoinRoom;

	[Header("Dialog vs Loading")]
	public GameObject panelLoading;
	public GameObject panelDialog;
	public GameObject panelDialogAlertInformation;

	[Header("GamePlay")]
	public GameObject panel_3cay;
	public GameObject panel_XiDzach;
	public GameObject panel_DieuThuyen3x5;

	[Header("UI_Selectroom")]
	public GameObject panelSelectRoom;
	public Text txtTittle;
	public GameObject daClickGold;
	public GameObject daClickSilver;

	[Header("UI_Joinroom")]
	public GameObject panelNhapMatKhau_JoinRoom;
	public InputField idPhong_NhapMatKhau;
    public InputField txtMatKhauRoom;

    [Header("Room")]
	public GameObject roomPrefabs;
	public Transform contentRoom;
	public List<GameObject> lstRoom;

	[Header("UI_Createroom")]
	public GameObject panelCreateroom;
	public GameObject panelCreateRoom_Gold;
	public GameObject panelCreateRoom_Silver;
	public List<GameObject> lstSelectBet;
	public InputField txtMKCreateRoom;
	/// <summary>
	/// Stays 0 until btnSelectBet_CreateRoom runs, so creating a room before picking a bet sends 0.
	/// </summary>
	long bet_CreateRoom;

	[Header("UI_Leaveroom")]
    public GameObject panelLeaveRoom;
    public Text txtLogKickRoom;
    public GameObject panelKickRoom;

	Vector3 posEnable = new Vector3(0, 0, 0);
	Vector3 posDisable = new Vector3(0, 2000, 0);

    public GameObject panelReport;
    public InputField inpReport;

    void Awake() {
		if (instance != null)
			return;
		else instance = this;
	}

	void Start() {
        // Registers OnReport for the same event name that btnReport_XacNhan sends.
        Managers.Instance.ClientListenEventFromServer("user_report", OnReport);
    }

	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount does not shrink inside the loop
	/// and every index from 0 up is visited.
	/// </summary>
	public void _ClearContent(GameObject content) {
		if(content.transform.childCount > 0) {
			for (int i = 0; i < content.transform.childCount; i++) {
				Destroy(content.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// ActiveObject and DeActiveObject ignore null, so callers may pass panels left unassigned in
	/// the Inspector.
	/// </summary>
	public void ActiveObject(GameObject _g) {
		if (_g != null) {
			_g.SetActive(true);
		}
	}

	public void DeActiveObject(GameObject _g) {
		if (_g != null) {
			_g.SetActive(false);
		}
	}

	#region [MAIN GAMEPLAY] 
	public void btnGame_3cay_NhatAnTat() {
		// roomType is set to 1 just before the test, so the silver title and marker are the ones
		// shown and the list requested is for roomType 1.
		roomType = 1;
		gameType = Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT;
		if (roomType == 0) {
			txtTittle.text = "Ba cây nhất ăn tất - VIP";
			daClickGold.SetActive(true);
			daClickSilver.SetActive(false);
		} else {
			txtTittle.text = "Ba cây nhất ăn tất - Thường";
			daClickGold.SetActive(false);
			daClickSilver.SetActive(true);
		}
		ActiveObject(panelSelectRoom);
		ThreeTreesManager.Instance.GetRoomList(roomType);
	}

	public void btnGame_3cay_Chuong() {
		roomType = 1;
		gameType = Constant.GAME_TYPE_BA_CAY_CHUONG;
		if (roomType == 0) {
			txtTittle.text = "Ba cây chương - VIP";
			daClickGold.SetActive(true);
			daClickSilver.SetActive(false);
		} else {
			txtTittle.text = "Ba cây chương - Thường";
			daClickGold.SetActive(false);
			daClickSilver.SetActive(true);
		}
		ActiveObject(panelSelectRoom);
		ThreeTreesManager.Instance.GetRoomList(roomType);
    }

	public void btnGame_DieuThuyen3x5() {
        if (!LogIn.instance.isLogin) {
            ProfileUser.Instance.showAlertInfomationPanel("Bạn phải đăng nhập để chơi game !");
            return;
        }
        // Here roomType comes from GameManager._isShowGold(): 0 when it returns true, else 1, and
        // only the bet panel for that type stays active.
        if (GameManager._isShowGold()) {
            roomType = 0;
        }
        else {
            roomType = 1;
        }
		gameType = 27;
        SlotMachine3x5Manager.Instance.imgGold.SetActive(true);
        SlotMachine3x5Manager.Instance.imgSilver.SetActive(true);
        SlotMachine3x5Manager.Instance.panelMucCuoc_Gold.SetActive(roomType == 0);
        SlotMachine3x5Manager.Instance.panelMucCuoc_Silver.SetActive(roomType == 1);
        // The slot panel is reset each time it opens: bet option 0 is chosen and isSieuToc goes
        // back to false before the panel is shown.
        SlotMachine3x5Manager.Instance.btnChonMucCuoc(0);
        SlotMachine3x5Manager.Instance.isSieuToc = false;
        SlotMachine3x5Manager.Instance.buttonSieuToc.GetComponent<Image>().sprite = SlotMachine3x5Manager.Instance.SieuToc_ON;
        ActiveObject(panel_DieuThuyen3x5);
        DoProgress.instance.getFreeSpinGame(Constant.GAME_TYPE_KY_BANG_HA, 3);
    }

	// Su Club's rooms come first in slot35Room, so its room is 0 (Kỷ Băng Hà's is 3).
	public void btnGame_SuClub() {
		ActiveObject(QuangLacManager.instance.gameObject);
		DoProgress.instance.getFreeSpinGame(Constant.GAME_TYPE_SU_CLUB, 0);
	}

	public void btnGame_XiDzach() {
		roomType = 1;
		gameType = Constant.GAME_TYPE_XI_DACH;
		if (roomType == 0) {
			txtTittle.text = "Xì Dzách - VIP";
			daClickGold.SetActive(true);
			daClickSilver.SetActive(false);
		} else {
			txtTittle.text = "Xì Dzách - Thường";
			daClickGold.SetActive(false);
			daClickSilver.SetActive(true);
		}
		ActiveObject(panelSelectRoom);
        XiDachManager.instance.GameRoomList(roomType);
    }

	public void btnComeRoom() {
        txtLog.text = string.Empty;
		ActiveObject(panelNhapMatKhau_JoinRoom);
	}

	public void btnCreateRoom() {
        txtLog.text = string.Empty;
        // panelLoading is shown first and not hidden here; the request goes to the manager with
        // roomType, bet_CreateRoom and the password box text.
        if (panelLoading != null)
        {
            ActiveObject(panelLoading);
        }
        if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnCreateRoom (roomType, bet_CreateRoom, txtMKCreateRoom.text);
		}

		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.GameCreateRoom(roomType, bet_CreateRoom, txtMKCreateRoom.text);
		}
	}

	public void btnPlayNow() {
        txtLog.text = string.Empty;
        if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnPlayNow (roomType);
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnPlayNow(roomType);
		}
	}

	public void btnRefresh() {
        if(panelLoading != null) {
            ActiveObject(panelLoading);
        }
        if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnRefresh ();
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnRefresh();
		}
	}

	public void btnHelp() {
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnHelp ();
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnHelp();
		}
	}

	public void btnPlay_WithGold() {
		// Switching currency keeps gameType and reloads the list for roomType 0;
		// btnPlay_WithSilver mirrors this with 1.
		roomType = 0;
		daClickGold.SetActive(true);
		daClickSilver.SetActive(false);
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT) {
			txtTittle.text = "Ba cây nhất ăn tất - VIP";
			ThreeTreesManager.Instance.GetRoomList(roomType);
		}
		if (gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			txtTittle.text = "Ba cây chương - VIP";
			ThreeTreesManager.Instance.GetRoomList(roomType);
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
			txtTittle.text = "Xì Dzách - VIP";
            XiDachManager.instance.GameRoomList(roomType);
		}
	}

	public void btnPlay_WithSilver() {
		roomType = 1;
		daClickGold.SetActive(false);
		daClickSilver.SetActive(true);
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT) {
			txtTittle.text = "Ba cây nhất ăn tất - Thường";
			ThreeTreesManager.Instance.GetRoomList(roomType);
		}
		if (gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			txtTittle.text = "Ba cây chương - Thường";
			ThreeTreesManager.Instance.GetRoomList(roomType);
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
			txtTittle.text = "Xì Dzách - Thường";
            XiDachManager.instance.GameRoomList(roomType);
		}
	}

	public void btnBack() {
		ActiveObject(panelLoading);
		DeActiveObject(panelSelectRoom);
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnBack();
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnBack();
		}
	}

	public void btnBack_easy(GameObject g) {
        // Generic close button: the panel to hide is passed in from the UI, and the shared log
        // text is blanked.
        txtLog.text = string.Empty;
        DeActiveObject(g);
	}

	/// <summary>
	/// Only fills the room id box, which btnJoinRoom_Pass reads.
	/// </summary>
	public void btnEnable_PanelNhapMatKhauRoom(int id) {
        // Also blanks txtLog and opens the password panel, so the join dialog opens with the id
        // already typed; the password box keeps its earlier text.
        txtLog.text = string.Empty;
        ActiveObject(panelNhapMatKhau_JoinRoom);
		idPhong_NhapMatKhau.text = id.ToString();
	}

	public void btnJoinRoom_NoPass() {
		// Uses id_JoinRoom as it stands; for three-card games panel_3cay is opened before the
		// request, while the Xì Dzách path changes no panels.
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ActiveObject(panel_3cay);
			ThreeTreesManager.Instance.btnJoinRoom_NoPass (id_JoinRoom);
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnJoinRoom_NoPass(id_JoinRoom);
		}
	}

	/// <summary>
	/// Joins the room whose id is in the id box. Panels are switched without waiting for a reply, so
	/// the game panel shows whatever the join request leads to.
	/// </summary>
	public void btnJoinRoom_Pass() {
		// TryParse sets id_JoinRoom to 0 when the box is empty or not a number, e.g. "12a", and
		// that 0 is sent on.
		int.TryParse(idPhong_NhapMatKhau.text, out id_JoinRoom);
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			DeActiveObject(panelSelectRoom);
			DeActiveObject(panelNhapMatKhau_JoinRoom);
			ThreeTreesManager.Instance.btnJoinRoom_Pass (id_JoinRoom, txtMatKhauRoom.text);
			ActiveObject(panel_3cay);
		}

		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            DeActiveObject(panelSelectRoom);
            DeActiveObject(panelNhapMatKhau_JoinRoom);
			XiDachManager.instance.btnJoinRoom_Pass (id_JoinRoom, txtMatKhauRoom.text);
			ActiveObject(panel_XiDzach);
		}
	}

	public void btnShowCreateRoom() {
        txtLog.text = string.Empty;
        ActiveObject(panelCreateroom);
		// Which create panel opens follows roomType: 0 shows the gold one, anything else the
		// silver one.
		if (roomType == 0) {
			ActiveObject(panelCreateRoom_Gold);
			DeActiveObject(panelCreateRoom_Silver);
		} else {
			ActiveObject(panelCreateRoom_Silver);
			DeActiveObject(panelCreateRoom_Gold);
		}
	}

	public void btnSelectBet_CreateRoom(int t) {
		// Option index picks the stake; indices outside 0 to 4, such as 7, fall back to 1000.
		switch (t) {
			case 0:
				bet_CreateRoom = 1000;
			break;
			case 1:
				bet_CreateRoom = 10000;
			break;
			case 2:
				bet_CreateRoom = 50000;
			break;
			case 3:
				bet_CreateRoom = 100000;
			break;
			case 4:
				bet_CreateRoom = 500000;
			break;
			default:
				bet_CreateRoom = 1000;
			break;
		}
	}

	public void EnableSelectBetRoom(int t) {
		// t is an absolute index into lstSelectBet: gold covers items 0 to 4 and silver items 5 to
		// the end, so with roomType 1 and t = 7 item 7 is shown and 5, 6, 8 and on are hidden,
		// while a t below 5 hides every silver item. The gold loop needs at least five entries.
		if (roomType == 0) {
			for (int i = 0; i < 5; i++) {
				if (i == t) {
					lstSelectBet[i].SetActive(true);
				} else {
					lstSelectBet[i].SetActive(false);
				}
			}
		} else {
			for (int i = 5; i < lstSelectBet.Count; i++) {
				if (i == t) {
					lstSelectBet[i].SetActive(true);
				} else {
					lstSelectBet[i].SetActive(false);
				}
			}
		}
	}

	public void btnKickroom() {
        // Returns the player to room selection; only the Xì Dzách path also hides its game panel
        // here.
        DeActiveObject(panelKickRoom);
        ActiveObject(panelSelectRoom);
        if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnKickRoom();
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnKickRoom();
            DeActiveObject(panel_XiDzach);
		}
	}

    public void btnHuy_LeaveRoom() {
        txtLog.text = string.Empty;
        DeActiveObject(panelLeaveRoom);
    }

    public void btnLeaveRoom() {
		// Only notifies the manager; panel changes are left to it or to btnLeaveRoom_OK.
		if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnBackToSelectRoom();
		}
		if (gameType == Constant.GAME_TYPE_XI_DACH) {
            XiDachManager.instance.btnBackToSelectRoom();
		}
	}

	public void btnLeaveRoom_OK() {
        // Confirms leaving: reopens room selection and closes the leave panel, but only the
        // three-card manager is told.
        ActiveObject(panelSelectRoom);
        DeActiveObject(panelLeaveRoom);
        if (gameType == Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT || gameType == Constant.GAME_TYPE_BA_CAY_CHUONG) {
			ThreeTreesManager.Instance.btnBackToSelectRoom_OK();
		}
	}

    public void btnOK_Dialog() {
        DeActiveObject(panelDialog);
    }

    public void btnReport() {
        if (panelReport != null) {
            ActiveObject(panelReport);
        }
    }

    public void btnReport_XacNhan() {
        // Accepts 5 to 100 characters inclusive: "abcd" (4) gets the length message, "abcde" is
        // sent as the "content" entry of a "user_report" event. The thank-you text and clearing of
        // the box happen only when panelDialog is set.
        if (inpReport != null && inpReport.text != null && inpReport.text != string.Empty && inpReport.text.Length >= 5 && inpReport.text.Length <= 100) {
            Dictionary<string, object> obj = new Dictionary<string, object>();
            obj.Add("content", inpReport.text);
            Managers.Instance.ClientSendEventToServer("user_report", obj);
            if (panelReport != null) {
                DeActiveObject(panelReport);
            }
            if (panelDialog != null) {
                ActiveObject(panelDialog);
                txtLog.text = "Cảm ơn bạn đã gửi phản hồi về cho chúng tôi.";
                inpReport.text = string.Empty;
            }
        } else {
            if (panelDialog != null) {
                ActiveObject(panelDialog);
                txtLog.text = "phản hồi phải có từ 5 - 100 ký tự";
            }
        }
    }

    private void OnReport(Socket socket, Packet packet, params object[] args) {
        // The payload sits at index 1 of the parsed packet array, after the event name; its
        // "status" is read as an int.
        JSONNode root = JSON.Parse(packet.ToString());
        if (root == null) return;
        JSONNode root_1 = root[1];
        int status = root_1["status"].AsInt;
        if (status == 0) {
        }
    }
    #endregion
}
