// Test helper: one run of the host as a player starts it, on its own data folder.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public readonly GameHost host;
    public readonly string data;

    /// <summary>
    /// Engine state, the static panel history, the current panel and the secret key are reset
    /// first; statics live on across tests in one process, which is also why the assembly attribute
    /// runs tests one at a time.
    /// </summary>
    public Play(string data = null, bool online = false, string server = null, int scene = Scenes.Loader, string device = "device-0001", string phone = null)
    {
        // Unless a folder is passed in, each run gets a fresh temporary folder for its saved data;
        // RunTests passes one in to load a prepared bundle.
        this.data = data ?? Path.Combine(Path.GetTempPath(), "rox-test-" + Guid.NewGuid().ToString("N"));
        Engine.Reset();
        CUIPanel.oldPanels.Clear();
        CUIPanel.currentPanel = null;
        CSecretKey.secretkey = 0;
        host = new GameHost(new HostSettings { dataPath = this.data, online = online, server = server ?? "127.0.0.1", firstScene = scene, device = device, phone = phone });
        host.Start();
        // The loader scene gets two frames before a test can click anything.
        if (scene == Scenes.Loader) host.Frames(2);
    }

    /// <summary>Runs host commands, one a line; returns what they printed.</summary>
    public string Do(string commands)
    {
        string output = string.Empty;
        foreach (string line in commands.Split('\n')) output += host.Run(line);
        return output;
    }

    public static T Find<T>(string path) where T : Component
    {
        GameObject go = GameObject.Find(path);
        // A missing object throws with its path instead of returning null.
        if (go == null) throw new ArgumentException("no object " + path);
        return go.GetComponent<T>();
    }

    public static string Text(string path) { return Find<UILabel>(path).text; }
    /// <summary>
    /// Unlike Find, a missing object here means false, not an error.
    /// </summary>
    public static bool Active(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }
    public static CUserData User { get { return CGameData.instance.userData; } }
}
