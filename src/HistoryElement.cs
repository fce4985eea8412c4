/*
 * Shows one history row: SetInfoElement writes six values into six Text fields, passing the three
 * money amounts through _toPrettyString and turning the result code into a label, while Clear
 * blanks every field so the row can be reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryElement : MonoBehaviour {

	public Text txtPhien;
	public Text txtSoTienDat;
	public Text txtGioQuay;
	public Text txtKetQua;
	public Text txtSoTienNhan;
	public Text txtSoDu;


	public void SetInfoElement(string _phien, long _soTienDat, string _gioQuay, int _ketQua, long _soTienNhan, long _soDu) {
		txtPhien.text = _phien;
		txtSoTienDat.text = _toPrettyString(_soTienDat);
		txtGioQuay.text = _gioQuay;
		// Codes 0 to 6 each pick one label; the checks are separate ifs with no else, so any other
		// code, such as 9, leaves the label from the previous call in place.
		if(_ketQua == 0) {
			txtKetQua.text = "Thua";
		}
		if(_ketQua == 1) {
			txtKetQua.text = "Nổ hũ";
		}
		if(_ketQua == 2) {
			txtKetQua.text = "Thắng";
		}
		if(_ketQua == 3) {
			txtKetQua.text = "Big Win";
		}
		if(_ketQua == 4) {
			txtKetQua.text = "Bonus";
		}
		if(_ketQua == 5) {
			txtKetQua.text = "Free Spin";
		}
		if (_ketQua == 6)
		{
			txtKetQua.text = "Mega Win";
		}
		txtSoTienNhan.text = _toPrettyString(_soTienNhan);
		txtSoDu.text = _toPrettyString(_soDu);
	}

	public void Clear() {
		txtPhien.text = string.Empty;
		txtSoTienDat.text = string.Empty;
		txtGioQuay.text = string.Empty;
		txtKetQua.text = string.Empty;
		txtSoTienNhan.text = string.Empty;
		txtSoDu.text = string.Empty;
	}

	/// <summary>
	/// Same formatting as Utils._toPrettyString: 0 prints "0", 5 prints "5" and 50000 prints
	/// "50,000".
	/// </summary>
	public string _toPrettyString(long number) {
		string value = string.Empty;
		if (number != 0)
			value = string.Format("{0:#,0}", number);
		else value = "0";
		return value.Trim();
	}
}
