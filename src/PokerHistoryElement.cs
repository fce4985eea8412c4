/*
 * Fills one row of a history list with a round id, time, bet, result name, payout and balance, and
 * can blank the row for reuse. Money amounts go through _toPrettyString. Result codes 1 to 9 map
 * to hand names, and 0 maps to a dash.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PokerHistoryElement : MonoBehaviour
{
    public Text txtPhien;
    public Text txtThoiGian;
    public Text txtCuoc;
    public Text txtKetQua;
    public Text txtNhan;
    public Text txtSoDu;

    public void SetInfoElement(string _phien, string _thoigian, long _cuoc, int _ketqua, long _nhan, long _sodu)
    {
        txtPhien.text = _phien;
        txtThoiGian.text = _thoigian;
        txtCuoc.text = _toPrettyString(_cuoc);
        // A code outside 0 to 9 leaves the result text as it was, so a reused row keeps an earlier
        // result unless Clear ran first.
        switch (_ketqua)
        {
            case 0:
                txtKetQua.text = "-";
                break;
            case 1:
                txtKetQua.text = "Nỗ hũ";
                break;
            case 2:
                txtKetQua.text = "Thùng phá sảnh";
                break;
            case 3:
                txtKetQua.text = "Tứ quý";
                break;
            case 4:
                txtKetQua.text = "Cù lũ";
                break;
            case 5:
                txtKetQua.text = "Thùng";
                break;
            case 6:
                txtKetQua.text = "Sảnh";
                break;
            case 7:
                txtKetQua.text = "Sám";
                break;
            case 8:
                txtKetQua.text = "Hai đôi";
                break;
            case 9:
                txtKetQua.text = "Đôi J+";
                break;
            default:
                break;
        }
        txtNhan.text = _toPrettyString(_nhan);
        txtSoDu.text = _toPrettyString(_sodu);
    }

    public void Clear()
    {
        txtPhien.text = string.Empty;
        txtThoiGian.text = string.Empty;
        txtCuoc.text = string.Empty;
        txtKetQua.text = string.Empty;
        txtNhan.text = string.Empty;
        txtSoDu.text = string.Empty;
    }

    /// <summary>
    /// 1234567 gives "1,234,567", with the group separator taken from the current culture, and 5
    /// gives "5" (no leading zero).
    /// </summary>
    public string _toPrettyString(long number)
    {
        // Zero takes its own branch and gives "0". A negative number keeps its leading minus, so
        // -1500 gives "-1,500" in a culture that groups with commas.
        string tmpScore = string.Empty;
        if (number != 0)
        {
            tmpScore = string.Format("{0:#,0}", number);
        }
        else
        {
            tmpScore = "0";
        }
        return tmpScore.Trim();
    }
}
