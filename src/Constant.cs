/// <summary>
/// Groups numeric codes for game types, report periods, gift code kinds, viewer roles, the client
/// version and win or lose results. The values are plain ints, compared by whatever code reads
/// them.
/// </summary>
public class Constant
{
    /// <summary>
    /// The game type codes run from 10 to 29 with no repeats. 28 and 29 are listed out of order.
    /// </summary>
    public static int GAME_TYPE_TAI_XIU = 10;
    public static int GAME_TYPE_BA_CAY_NHAT_AN_TAT = 11;
    public static int GAME_TYPE_MINI_POKER = 12;
    public static int GAME_TYPE_XI_DACH = 13;
    public static int GAME_TYPE_TLMN = 14;
    public static int GAME_TYPE_MINI_BA_CAY = 15;
    public static int GAME_TYPE_MINI_CAO_THAP = 16;
    public static int GAME_TYPE_BA_CAY_SOLO = 17;
    public static int GAME_TYPE_LIENG = 18;
    public static int GAME_TYPE_TLMN_DEM_LA = 19;
    public static int GAME_TYPE_POKER = 20;
    public static int GAME_TYPE_XI_TO = 21;
    public static int GAME_TYPE_PHOM = 22;
    public static int GAME_TYPE_XI_DACH_SOLO = 23;
    public static int GAME_TYPE_BA_CAY_CHUONG = 24;
    public static int GAME_TYPE_MINI_KIM_CUONG = 25;
    public static int GAME_TYPE_MINI_BOM_TAN = 26;
    public static int GAME_TYPE_MINI_TAM_QUOC = 27;
    public static int GAME_TYPE_KY_BANG_HA = 29;
    public static int GAME_TYPE_SU_CLUB = 28;

    /// <summary>
    /// The readonly fields are fixed after type initialization, but the GAME_TYPE fields and
    /// VERSION are writable statics and can be changed while the game runs.
    /// </summary>
    public static readonly int GROUP_TYPE_MONTH = 1;
    public static readonly int GROUP_TYPE_WEEK = 2;
    public static readonly int GROUP_TYPE_DAY = 3;


    public static readonly int GIFT_CODE_TYPE_PRESENT = 1;
    /// <summary>
    /// This field has no initializer, so it holds the int default 0.
    /// </summary>
    public static readonly int GIFT_CODE_TYPE_LIVE_STREAM;

    public static readonly int TIME_TYPE_LAST = -1;
    public static readonly int TIME_TYPE_CURRENT = 0;

    public static readonly int VIEW_FOR_AGENCY_1 = 1;
    public static readonly int VIEW_FOR_AGENCY_2 = 2;
    public static readonly int VIEW_FOR_USER = 3;

    public static int VERSION = 22;

    public static readonly int TYPE_LOSE = 1;
    /// <summary>
    /// With no initializer this is 0, so TYPE_WIN and TYPE_LOSE differ: 0 against 1.
    /// </summary>
    public static readonly int TYPE_WIN;
}
