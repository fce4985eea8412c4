/*
 * Static helpers shared across the UI: store and download link strings, thousands-grouped money
 * text, a debug log gate and the label for a game result code.
 */
using UnityEngine;

public class Utils  {

    public static string linkDownloads = "https://download.cardgame.example";

    public static string linkGooglePlay = "https://play.google.com/store/apps/details?id=com.example.cardgame";

    public static string linkApplePlay = "itms-services://?action=download-manifest&url=https://download.cardgame.example/cardgame.plist";

    /// <summary>
    /// Starts false, so showLog prints nothing until it is set to true.
    /// </summary>
    private static bool isShowLog;

	/// <summary>
	/// Groups thousands with the current culture's separator, e.g. 1234567 gives "1,234,567",
	/// -1500 gives "-1,500" and 5 gives "5".
	/// </summary>
	public static string _toPrettyString(long number) {
		string value = string.Empty;
		if (number != 0)
			value = string.Format ("{0:#,0}", number);
		else value = "0";
		return value.Trim();
	}

    public static void showLog(string log) {
        if (isShowLog)
            Debug.Log(log);
    }

    /// <summary>
    /// Same code-to-label table as HistoryElement.SetInfoElement, but any code outside 0 to 6, such
    /// as -1, returns an empty string instead of keeping old text.
    /// </summary>
    public static string renderTextKetQua(int _ketQua) {
        if (_ketQua == 0) {
            return "Thua";
        } else if (_ketQua == 1) {
            return "Nổ hũ";
        } else if (_ketQua == 2) {
            return "Thắng";
        } else if (_ketQua == 3) {
            return "Big Win";
        } else if (_ketQua == 4) {
            return "Bonus";
        } else if (_ketQua == 5) {
            return "Free Spin";
        } else if (_ketQua == 6) {
            return "Mega Win";
        }
        return string.Empty;
    }
}
