using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each through the scene that the example builds and the commands a player gives.
/// </summary>
public class JobTests
{
    Host host;

    public JobTests()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        host = new Host();
        UnityEngine.Random.InitState(3);
    }

    // Each command must be taken: only "show" answers.
    void Do(params string[] lines)
    {
        foreach (string line in lines)
            Assert.Equal("", host.Do(line));
    }

    AudioController Audio { get { return host.main.audioControl.GetComponent<AudioController>(); } }

    [Fact]
    public void StartShowsTitleWithSavedSilverTitleMusicAndBanner()
    {
        PlayerPrefs.SetString("data", "{\"silverCount\":7}");
        PlayerPrefs.Save();
        host = new Host();
        Do("wait 1");
        Assert.Equal(Constants.GAME_STATE_INIT, host.main.state);
        Assert.Equal("7", host.main.titlePanel.GetComponent<TitlePanelController>().silverHeartCount.text);
        Assert.True(Audio.titleMusic.isPlaying);
        Assert.True(host.main.googleAds.GetComponent<GoogleAds>().bannerView.loaded);
    }
}
