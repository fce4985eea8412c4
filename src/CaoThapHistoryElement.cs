/*
 * Fills one row of a game history list, showing Unity UI text for the round, time, stake, outcome,
 * guess count, payout and balance. SetInfoElement writes every field, and Clear blanks them all so
 * the row can be reused.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaoThapHistoryElement : MonoBehaviour {

    public Text txtPhien;
    public Text txtThoiGian;
    public Text txtCuoc;
    public Text txtKetQua;
    public Text txtSoLuotDoan;
    public Text txtNhan;
    public Text txtSoDu;

    /// <summary>
    /// The three amounts go through _toPrettyString, and the guess count uses plain ToString with
    /// no grouping.
    /// </summary>
    public void SetInfoElement(string _phien,string _thoigian,long _cuoc, int _ketqua,int _soluotdoan,long _nhan,long _sodu)
    {
        txtPhien.text = _phien;
        txtThoiGian.text = _thoigian;
        txtCuoc.text = _toPrettyString(_cuoc);
        // Only 0 and 1 are mapped to labels. Any other value leaves txtKetQua with whatever text
        // it already held.
        if(_ketqua == 0)
        {
            txtKetQua.text = "Không trúng";
        }
        else if(_ketqua == 1)
        {
            txtKetQua.text = "Trúng";
        }
        txtSoLuotDoan.text = _soluotdoan.ToString();
        txtNhan.text = _toPrettyString(_nhan);
        txtSoDu.text = _toPrettyString(_sodu);
    }

    public void Clear()
    {
        txtPhien.text = string.Empty;
        txtThoiGian.text =string.Empty;
        txtCuoc.text = string.Empty;
        txtKetQua.text = string.Empty;
        txtSoLuotDoan.text = string.Empty;
        txtNhan.text = string.Empty;
        txtSoDu.text = string.Empty;
    }
    /// <summary>
    /// A negative number keeps its sign, so -1500 becomes "-1,500".
    /// </summary>
    public string _toPrettyString(long number)
    {
        var prettyString = string.Empty;
        // "#,0" groups thousands with no leading zero. For example, 1234567 becomes "1,234,567",
        // with the group separator taken from the current culture, and 5 becomes "5".
        if (number != 0)
        {
            prettyString = string.Format("{0:#,0}", number);
        }
        else
        {
            prettyString = "0";
        }

        return prettyString.Trim();
    }
}
