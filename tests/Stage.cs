using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HQClient;
using HQServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One server stand-in on a free loopback port for the whole run, and for each test a player of
/// its own: a data folder whose info.json points HQRequest at that server.
/// </summary>
public class Stage
{
    static readonly Server server;
    static readonly string url;

    static Stage()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new Server(url);
        new Thread(server.Serve) { IsBackground = true }.Start();
    }

    public readonly string Id = Guid.NewGuid().ToString();
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "hq-" + Guid.NewGuid());
    public readonly StringWriter Output = new StringWriter();

    public Stage()
    {
        server.Accounts.Clear();
        Application.persistentDataPath = Folder;
        Client();
        Console.SetOut(Output);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Social.Active = null;
    }

    public static Server Server => server;

    /// <summary>The client of this player, or of another account in a folder of its own.</summary>
    public HQRequest Client(string account = null)
    {
        string folder = Path.Combine(Folder, account ?? "");
        if (!File.Exists(Path.Combine(folder, "info.json")))
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "info.json"), "{\"AccountName\":\"" + (account ?? Id) + "\",\"ServerUrl\":\"" + url + "/api\",\"Volume\":1.0,\"ShakeOff\":false}");
        }
        return new HQRequest(folder + "/");
    }

    /// <summary>This player's state on the server, made now if new, with these team friends.</summary>
    public Account Account(params Friend[] team) => Other(Id, team);

    public static Account Other(string id, params Friend[] team)
    {
        Account a;
        if (!server.Accounts.TryGetValue(id, out a))
        {
            a = server.Accounts[id] = new Account { Id = id };
        }
        team.CopyTo(a.Team, 0);
        return a;
    }

    public static Friend Friend(string name, int star = 1, int level = 1) => new Friend { Name = name, Star = star, Level = level };

    public void Load(string scene)
    {
        Engine.SceneTable = Player.Build;
        Engine.LoadScene(scene);
    }

    /// <summary>Typed commands, as the player of the example takes them.</summary>
    public string Do(params string[] commands)
    {
        int from = Output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Player.Command(command, Output);
        }
        return Output.ToString().Substring(from);
    }

    /// <summary>Runs frames until the condition holds or the seconds are over; says whether it held.</summary>
    public static bool Until(Func<bool> condition, double seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Engine.Frame();
            Thread.Sleep(10);
        }
        return condition();
    }

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    public static bool On(string name) => Engine.Objects.Any(o => o.name == name && o.activeSelf);
}
