using System;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using UnityEngine;

/// <summary>
/// The scene's one connection to the game's server. The socket is opened in Awake so that every
/// Start can register its handlers; events are sent and listened to by name.
/// </summary>
public class Managers : MonoBehaviour
{
    public static Managers Instance;

    [Header("Server")]
    public string urlServer;

    private Socket socket;

    void Awake()
    {
        if (Instance != null) return;
        Instance = this;

        socket = new SocketManager(new Uri(urlServer)).Socket;
    }

    public void ClientListenEventFromServer(string eventName, SocketIOCallback callback)
    {
        socket.On(eventName, callback);
    }

    public void ClientListenEventFromServer_Off(string eventName)
    {
        socket.Off(eventName);
    }

    public void ClientSendEventToServer(string eventName, Dictionary<string, object> data)
    {
        socket.Emit(eventName, data);
    }

    public void ClientSendNoEvent(string eventName)
    {
        socket.Emit(eventName);
    }
}
