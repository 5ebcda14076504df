using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, with saved data of its own, and acts through the
/// example's commands.
/// </summary>
public abstract class GameTest
{
    protected Host host;

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Restart();
    }

    // Each command must be taken: only "show" answers.
    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
            Assert.Equal("", host.Do(line));
    }

    // A new start of the program, with the data it saved before (or the given data).
    protected void Restart(string savedData = null)
    {
        if (savedData != null)
        {
            PlayerPrefs.SetString("data", savedData);
            PlayerPrefs.Save();
        }
        host = new Host();
        UnityEngine.Random.InitState(3);
    }

    protected void NewGame(string level)
    {
        Do("wait 1", "click titlePanel DisappearTo " + level + " game", "wait 1.5");
    }

    protected void Collect(int hearts)
    {
        for (int i = 0; i < 100 && hearts > 0; i++)
        {
            Do("wait 0.5");
            foreach (string side in new[] { "left", "right" })
                if (hearts > 0 && host.Do("heart " + side) == "")
                    hearts--;
        }
        Assert.Equal(0, hearts);
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected AudioController Audio { get { return host.main.audioControl.GetComponent<AudioController>(); } }
    protected LoseGamePanelController Lose { get { return host.main.loseGamePanel.GetComponent<LoseGamePanelController>(); } }
    protected GameplayPanelController Gameplay { get { return host.main.gameplayPanel.GetComponent<GameplayPanelController>(); } }
    protected PlayerData Saved { get { return JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("data")); } }
}
