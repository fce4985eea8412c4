// The start: does the player's part for a user. Loads the scene "TaiXiu" with every manager, points
// Managers at the server url given on the command line, keeps PlayerPrefs in prefs.json beside the
// program between starts, runs frames (about 60 a second) until standard input ends, prints each text
// that changes as "path: text", and applies each input line on the frame:
//   Class.method [arg]    calls that public method of the scene's instance of Class; the argument is
//                         an int, a text or the printed path of a GameObject, as the parameter is
//   Class.field = text    types the text into that InputField or Text of the instance
//   click path            clicks the Button of the object at that printed path ("name#2": the second so named)
//   key KeyCode           holds that key down for one frame
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;

if (args.Length != 1) { Console.Error.WriteLine("usage: dotnet run --project host -- <server url>"); return 2; }
var game = typeof(GameManager).Assembly;
Player.TextChanged += (c, text) => Console.WriteLine($"{Player.PathOf(c.transform)}: {text}");
Player.PrefsFile = Path.Combine(AppContext.BaseDirectory, "prefs.json");
Player.LoadScene("TaiXiu", game, () => Player.Behaviours.OfType<Managers>().First().urlServer = args[0]);

var ended = new ManualResetEventSlim();
new Thread(() =>
{
    for (string line; (line = Console.ReadLine()) != null;) { var l = line.Trim(); if (l != "") Player.Post(() => Apply(l)); }
    ended.Set();
}) { IsBackground = true }.Start();

var clock = Stopwatch.StartNew();
for (long n = 1; ; n++)
{
    bool last = ended.IsSet;
    Player.RunFrame();
    Player.KeysHeld.Clear();
    if (last) break;
    long wait = n * 1000 / 60 - clock.ElapsedMilliseconds;
    if (wait > 0) Thread.Sleep((int)wait);
}
Environment.Exit(0);
return 0;

void Apply(string line)
{
    const BindingFlags S = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    var c = Regex.Match(line, @"^(click|key)\s+(.+)$");
    if (c.Success && c.Groups[1].Value == "click") { Player.Find(c.Groups[2].Value).GetComponent<Button>().onClick.Invoke(); return; }
    if (c.Success)
    {
        if (Enum.TryParse<KeyCode>(c.Groups[2].Value, out var key)) Player.KeysHeld.Add(key);
        else Console.Error.WriteLine($"{line}: keys are {string.Join(", ", Enum.GetNames<KeyCode>())}");
        return;
    }
    var m = Regex.Match(line, @"^(\w+)\.(\w+)(?:\s*=\s?(.*)|\s+(.*))?$");
    var type = m.Success ? game.GetType(m.Groups[1].Value) : null;
    var target = type == null ? null : new[] { "instance", "Instance" }
        .Select(n => type.GetField(n, S)?.GetValue(null) ?? type.GetProperty(n, S)?.GetValue(null)).FirstOrDefault(o => o != null);
    if (target == null) { Console.Error.WriteLine($"{line}: expected Class.method [arg], Class.field = text, click path or key KeyCode, of a class with an instance"); return; }
    string name = m.Groups[2].Value;
    if (m.Groups[3].Success)
    {
        var value = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(target);
        if (value is InputField field) { field.ActivateInputField(); field.text = m.Groups[3].Value; }
        else if (value is Text text) text.text = m.Groups[3].Value;
        else Console.Error.WriteLine($"{line}: {type.Name} has no InputField or Text field {name}");
        return;
    }
    string arg = m.Groups[4].Value;
    object[] args1 = null;
    var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == name
        && (args1 = Argument(x.GetParameters().Select(p => p.ParameterType).ToArray(), arg)) != null);
    if (method == null) Console.Error.WriteLine($"{line}: {type.Name} has no public method {name} that takes {(arg == "" ? "no argument" : $"\"{arg}\"")}");
    else method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args1, null);
}

// The argument as the method takes it, or null if it takes another.
object[] Argument(Type[] p, string arg)
{
    if (arg == "") return p.Length == 0 ? Array.Empty<object>() : null;
    if (p.Length != 1) return null;
    if (p[0] == typeof(int)) return int.TryParse(arg, out var i) ? new object[] { i } : null;
    if (p[0] == typeof(string)) return new object[] { arg };
    return p[0] == typeof(GameObject) ? new object[] { Player.Find(arg) } : null;
}
