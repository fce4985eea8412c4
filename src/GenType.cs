/*
 * Plain data holders: TopHuInfo pairs an icon sprite and a name with a nested list of long values,
 * and HuInfo keeps one such nested list per named game.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopHuInfo
{
    public Sprite iconGame;
    public string gameName;
    public List<List<long>> moneyRoom;

    /// <summary>
    /// The list reference is stored as given, not copied, so later changes to the caller's list
    /// show through moneyRoom.
    /// </summary>
    public TopHuInfo(Sprite _icon, string _gameName, List<List<long>> _lstMoneyRoom)
    {
        iconGame = _icon;
        gameName = _gameName;
        moneyRoom = _lstMoneyRoom;
    }
}

public class HuInfo {
	/// <summary>
	/// Each list starts empty rather than null, so items can be added right away.
	/// </summary>
	public List<List<long>> miniPokerRoom = new List<List<long>> ();
	public List<List<long>> miniBaCayRoom = new List<List<long>> ();
	public List<List<long>> miniCaoThapRoom = new List<List<long>> ();
	public List<List<long>> miniKimCuongRoom = new List<List<long>> ();
	public List<List<long>> miniBomTanRoom = new List<List<long>> ();
	public List<List<long>> miniTamQuocRoom = new List<List<long>> ();
    public List<List<long>> gameQuangLac = new List<List<long>> ();
}
