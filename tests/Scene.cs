using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the player and the server do for a test: the stand-in server on a free port, the scene
// "TaiXiu" with Managers pointed at it, frames, events to send and the events the client sent.
public sealed class Scene : IDisposable {

    readonly int port = FreePort();
    Process server;
    readonly ConcurrentQueue<JArray> sent = new ConcurrentQueue<JArray>();
    readonly List<JArray> seen = new List<JArray>();
    readonly ManualResetEventSlim listening = new ManualResetEventSlim();

    public Scene(Action beforeAwake = null) {
        StartServer();
        Player.LoadScene("TaiXiu", typeof(GameManager).Assembly, () => { FindManagers().urlServer = "http://127.0.0.1:" + port; beforeAwake?.Invoke(); });
        Frames(1);
    }

    // The server stopped and started again on its port: the client reconnects to it.
    public void RestartServer() {
        Dispose();
        StartServer();
    }

    void StartServer() {
        listening.Reset();
        var start = new ProcessStartInfo("node", "server.js " + port) {
            WorkingDirectory = Path.Combine(Root(), "stubs", "server"),
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        server = Process.Start(start);
        server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("[")) sent.Enqueue(JArray.Parse(e.Data)); };
        server.ErrorDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listen")) listening.Set(); };
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        Assert.True(listening.Wait(15000), "the stand-in server did not start");
    }

    static Managers FindManagers() {
        return Player.Behaviours.OfType<Managers>().First();
    }

    // One event for the client, as a line typed into the stand-in server.
    public void Send(string eventName, object payload) {
        server.StandardInput.WriteLine(JsonConvert.SerializeObject(new object[] { eventName, payload }));
        server.StandardInput.Flush();
    }

    // Sends an event and runs frames until a handler has taken it and the frames have shown it.
    public void Receive(string eventName, object payload, Func<bool> shown) {
        Send(eventName, payload);
        Assert.True(RunUntil(shown), eventName + " was not handled");
    }

    // Game time: frames of 1/60 s.
    public void Frames(float seconds) {
        for (int i = 0; i < Math.Max(1, (int)(seconds * 60)); i++) Player.RunFrame();
    }

    public bool RunUntil(Func<bool> condition, double seconds = 10) {
        var watch = Stopwatch.StartNew();
        while (watch.Elapsed.TotalSeconds < seconds) {
            Player.RunFrame();
            if (condition()) return true;
            Thread.Sleep(2);
        }
        return false;
    }

    // The payload of the last event of that name that the client sent, waiting for it a while.
    public JToken Sent(string eventName, double seconds = 10) {
        JArray found = null;
        RunUntil(() => (found = Take(eventName)) != null, seconds);
        Assert.True(found != null, eventName + " was not sent");
        return found.Count > 1 ? found[1] : JValue.CreateNull();
    }

    // Whether the client sent that event, after a few frames of waiting.
    public bool WasSent(string eventName, double seconds = 1) {
        return RunUntil(() => Take(eventName) != null, seconds);
    }

    // How many events of that name the client sent, after frames for that many seconds.
    public int Count(string eventName, double seconds = 1) {
        RunUntil(() => false, seconds);
        while (sent.TryDequeue(out var e)) seen.Add(e);
        return seen.RemoveAll(e => (string)e[0] == eventName);
    }

    JArray Take(string eventName) {
        while (sent.TryDequeue(out var e)) seen.Add(e);
        var last = seen.LastOrDefault(e => (string)e[0] == eventName);
        if (last != null) seen.RemoveAll(e => (string)e[0] == eventName);
        return last;
    }

    public void Dispose() {
        try { server.Kill(true); } catch (InvalidOperationException) { }
        server.Dispose();
    }

    // A port not used before in this run: the sockets of earlier scenes still try to reconnect to theirs.
    static readonly HashSet<int> used = new HashSet<int>();

    static int FreePort() {
        int port;
        do {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
        } while (!used.Add(port));
        return port;
    }

    static string Root() {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "stubs", "server", "server.js"))) dir = dir.Parent;
        return dir.FullName;
    }
}
