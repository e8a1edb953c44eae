using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CyteNo.Identity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as on a fresh device: the example's scenes, an empty PlayerPrefs file,
/// desktop platform, and a server address where nothing listens unless the test starts the server.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prefs");
    protected IdentityServer.Server server;

    protected GameTest()
    {
        Engine.Reset();
        Engine.PrefsPath = prefsFile;
        Engine.Platform = RuntimePlatform.LinuxPlayer;
        Engine.DeviceId = "test-device";
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        // A new run of the application: the game's own once-per-run state starts over.
        typeof(AuthenticationController).GetField("showLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        new ApiPlayerRepository().Logout();
        // Set at every start of the game, before any protected record is read or written.
        new PlayerService().SetupCheatDetection(Scenes.CryptoKey);
        Identity.Connected = false;
        Identity.GameApiKey = Identity.GameApiSecret = "";
        Identity.ApiUrl = "http://127.0.0.1:" + FreePort();
    }

    public void Dispose()
    {
        Engine.Reset();
        server?.Dispose();
        File.Delete(prefsFile);
    }

    protected void StartServer()
    {
        int port = FreePort();
        server = new IdentityServer.Server(port, Scenes.ApiKey, Scenes.ApiSecret);
        Identity.ApiUrl = "http://127.0.0.1:" + port;
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Loads the main menu and waits for the device's player to be signed in.</summary>
    protected Player SignIn()
    {
        Load("mainMenu");
        RunUntil(() => ApiPlayerRepository.Current != null);
        return ApiPlayerRepository.Current;
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>Loads a level with the tutorial already done.</summary>
    protected static GameManager Play(string level, string difficulty = "Normal")
    {
        UnityEngine.PlayerPrefs.SetInt("TutorialComplete", 1);
        UnityEngine.PlayerPrefs.SetString("Difficulty", difficulty);
        Load(level);
        Engine.Frame();
        return GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    protected static void Run(float seconds) { Engine.Run(seconds); }

    protected static void Click(string name)
    {
        var button = Program.FindActive<Button>(name);
        if (button != null) Engine.Frame(button.onClick.Invoke);
        else Assert.True(Engine.ClickGui(name), "no button " + name);
        // The next frame shows what the click led to (the GUI button is handled in it).
        Engine.Frame();
    }

    protected static bool Active(string name) { return GameObject.Find(name) != null; }

    protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    /// <summary>Runs frames until the condition holds, giving the server's answers real time to arrive.</summary>
    protected static void RunUntil(Func<bool> done, float seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Engine.Frame();
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    /// <summary>Drops a copy of a spawner's prefab onto the termite, lets it eat, and gives the score.</summary>
    protected static int Eat(GameObject prefab)
    {
        DropOnTermite(prefab);
        Run(0.04f);
        return GameObject.Find("Termite1").GetComponent<Termite>().TotalPoints;
    }

    /// <summary>Drops a copy of a spawner's prefab onto the termite.</summary>
    protected static GameObject DropOnTermite(GameObject prefab)
    {
        var termite = GameObject.Find("Termite1");
        return UnityEngine.Object.Instantiate(prefab, termite.transform.position, Quaternion.identity);
    }
}
