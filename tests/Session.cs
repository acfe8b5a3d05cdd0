using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the example host, in-process: commands in, state and printed
/// lines out, with a fresh PlayerPrefs file. The engine is one static world, so tests run one at
/// a time. Any exception a script throws fails the test when the session ends.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.json");
    StringWriter output;

    public Session(bool toMainMenu = true) => Start(toMainMenu);

    void Start(bool toMainMenu)
    {
        EngineHost.Log = output = new StringWriter();
        Game.Start(Prefs);
        if (toMainMenu) Run("wait 3.1");
    }

    public string Output => output.ToString();

    public void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.True(Game.Command(command));
    }

    /// <summary>Quits (every OnDestroy runs) and starts again on the same PlayerPrefs file.</summary>
    public void Restart()
    {
        Game.Quit();
        Assert.Equal(0, EngineHost.Errors);
        Start(true);
    }

    public static string PathOf(GameObject go) =>
        go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>The active object whose path ends with the given one.</summary>
    public GameObject Find(string path) =>
        EngineHost.Objects.FirstOrDefault(o => o.activeInHierarchy && ("/" + PathOf(o)).EndsWith("/" + path));

    public T Get<T>() => EngineHost.Objects.Where(o => o.activeInHierarchy).SelectMany(EngineHost.Components).OfType<T>().FirstOrDefault();

    public string Text(string path) => Find(path).GetComponent<Text>().text;

    public GameObject Main => GameObject.FindGameObjectWithTag("MainScripts");
    public int Coins => Main.GetComponent<CoinManager>().Coin;
    public int Diamonds => Main.GetComponent<DiamondManager>().Diamond;
    public EnergyManager Energy => Main.GetComponent<EnergyManager>();

    public void ToMissions() => Run("click MainMenuController.WeaponScreenBtnClicked", "wait 1",
        "click WeaponsScreenController.GoToMissionScreen", "wait 1");

    /// <summary>From the main menu into a mission, the briefing closed and the game running.</summary>
    public void Play(params string[] onMissionScreen)
    {
        ToMissions();
        Run(onMissionScreen);
        Run("click MissionScreenController.StartGame", "wait 1", "click PlayScreenController.StartGame", "wait 1");
    }

    public void Dispose()
    {
        Game.Quit();
        File.Delete(Prefs);
        Assert.Equal(0, EngineHost.Errors);
    }
}
