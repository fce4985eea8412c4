// Stand-in for BestHTTP's socket.io client (SocketManager, Socket, Packet, SocketIOCallback),
// handing on to the SocketIOClient package; events reach the handlers on the engine's frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BestHTTP.SocketIO.Events;
using Newtonsoft.Json;

namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}

namespace BestHTTP.SocketIO
{
    public class SocketManager
    {
        public SocketManager(Uri uri) { Socket = new Socket(uri); }

        public Socket Socket { get; }
    }

    public class Socket
    {
        readonly SocketIOClient.SocketIO client;
        readonly Dictionary<string, SocketIOCallback> handlers = new Dictionary<string, SocketIOCallback>();
        readonly List<(string name, object[] args)> unsent = new List<(string, object[])>();
        bool connected;
        Task sending = Task.CompletedTask;

        internal Socket(Uri uri)
        {
            client = new SocketIOClient.SocketIO(uri);
            client.OnAny((name, response) =>
                Arrive(name, Enumerable.Range(0, response.Count).Select(i => response.GetValue(i).GetRawText()).ToArray()));
            client.OnConnected += (sender, e) => { SendUnsent(); Arrive("connect"); };
            client.OnDisconnected += (sender, reason) =>
            {
                lock (unsent) connected = false;
                Arrive("disconnect", JsonConvert.ToString(reason));
            };
            client.OnError += (sender, error) => Arrive("error", JsonConvert.ToString(error));
            client.ConnectAsync();
        }

        public void On(string eventName, SocketIOCallback callback)
        {
            handlers[eventName] = handlers.TryGetValue(eventName, out var old) ? old + callback : callback;
        }

        public void Off(string eventName) { handlers.Remove(eventName); }

        // An event emitted before the connection is up is kept and sent once it is.
        public void Emit(string eventName, params object[] args)
        {
            lock (unsent)
            {
                if (connected) Send(eventName, args);
                else unsent.Add((eventName, args));
            }
        }

        void SendUnsent()
        {
            lock (unsent)
            {
                connected = true;
                foreach (var (name, args) in unsent) Send(name, args);
                unsent.Clear();
            }
        }

        // Sends one after another, in the order emitted.
        void Send(string eventName, object[] args)
        {
            sending = sending.ContinueWith(t => client.EmitAsync(eventName, args)).Unwrap();
        }

        // Called on the network thread: the packet is made now and handed to the handlers on the next frame.
        void Arrive(string eventName, params string[] jsonArgs)
        {
            var packet = new Packet("[" + string.Join(",", jsonArgs.Prepend(JsonConvert.ToString(eventName))) + "]");
            UnityPlayer.Player.Post(() =>
            {
                if (handlers.TryGetValue(eventName, out var callback)) callback(this, packet);
            });
        }
    }

    public class Packet
    {
        readonly string json;

        internal Packet(string json) { this.json = json; }

        // The event as a JSON array: ["event_name", payload].
        public override string ToString() => json;
    }
}
