using System;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;
using Stubs;
using UnityEngine;

// Each test starts from a fresh engine, fresh stand-ins, no login and the shipped AppSettings.
public abstract class GameTest : IDisposable
{
    private GameServer server;

    protected GameTest()
    {
        Host.Reset();
        SdkHost.Reset();
        BaseLogin.OnLogOutCallback = null;
        BaseLogin.LogOut();
        typeof(AppSettings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Application.platform = RuntimePlatform.Android;
    }

    // The game-server stand-in on a free loopback port, with the server list and the login host pointed at it.
    protected GameServer Server
    {
        get
        {
            if (server == null)
            {
                int port = GameServer.FreePort();
                server = new GameServer(port);
                NetworkMGR.LoopbackPort = port;
                BestHTTP.HTTPManager.HostMap["auth.publisher.example"] = "127.0.0.1:" + port;
            }
            return server;
        }
    }

    public void Dispose()
    {
        Host.Reset();
        server?.Dispose();
    }
}
