/*
 * Plays the game end to end through the host's text commands and checks the scene, the audio
 * controllers and the saved data after each step. Every test first runs GameTest's setup: a new
 * temporary preferences file, so no save carries over from another test, and a new Host with
 * Random seeded to 3, so its random values repeat from run to run. Restart with a JSON string
 * writes a previous session's save under the "data" key before the host is built. Do fails on any
 * command that the host answers with a non-empty string, and Shown relies on GameObject.Find,
 * which matches only active objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each through the scene that the example builds and the commands a player gives.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartShowsTitleWithSavedSilverTitleMusicAndBanner()
    {
        // The save is on disk before the host starts, so the "7" on the title counter can only
        // come from it.
        Restart("{\"silverCount\":7}");
        Do("wait 1");
        Assert.Equal(Constants.GAME_STATE_INIT, host.main.state);
        Assert.Equal("7", host.main.titlePanel.GetComponent<TitlePanelController>().silverHeartCount.text);
        Assert.True(Audio.titleMusic.isPlaying);
        Assert.True(host.main.googleAds.GetComponent<GoogleAds>().bannerView.loaded);
    }

    [Fact]
    public void NewGameFromTitleStartsPlayAtThatLevel()
    {
        NewGame("hard");
        Assert.Equal(Constants.GAME_STATE_PLAY, host.main.state);
        Assert.Equal(Constants.GAME_LEVEL_HARD, host.main.currentGameLevel);
        Assert.False(Shown("titlePanel") || Shown("transitionPanel"));
        Assert.True(Shown("gameplayPanel") && Shown("heartsLevelPanel") && Shown("pauseButton"));
        // heartLevelCount shows the hearts still needed: 15 on hard at the start, and on easy 4
        // after one heart out of five, as the next tests show.
        Assert.Equal("15", Gameplay.heartLevelCount.text);
        Assert.True(Audio.playMusic.isPlaying);
    }

    [Fact]
    public void TapLiftsTheBirdOfThatHalf()
    {
        NewGame("easy");
        // A fifth of a second after the tap, the left bird still rises while the untouched right
        // bird falls, so a tap lifts only the bird of its own half.
        Do("tap left", "wait 0.2");
        Assert.True(host.main.birdLeft.GetComponent<Rigidbody2D>().velocity.y > 0f);
        Assert.True(host.main.birdRight.GetComponent<Rigidbody2D>().velocity.y < 0f);
        Assert.True(host.main.birdLeft.transform.position.y > host.main.birdRight.transform.position.y);
        Assert.Equal(1, Audio.flySound.timesPlayed);
    }

    [Fact]
    public void WorldScrollsWithObstaclesAndHeartsOnBothSides()
    {
        NewGame("normal");
        Do("wait 10");
        string show = host.Show();
        // Left-half items sit at a negative x and right-half items at a positive x; each pattern
        // either requires or forbids the minus sign.
        Assert.Matches(@"obstacles left: \w+ at \(-\d", show);
        Assert.Matches(@"obstacles right: \w+ at \(\d", show);
        Assert.Matches(@"hearts left: \(-\d", show);
        Assert.Matches(@"hearts right: \(\d", show);
        // Without the loop both first ground items would be past -50 by now.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<Rigidbody2D>(), b => b.gameObject.name == "ground"
            && b.transform.position.y == 0f && b.transform.position.x > -50f && b.transform.position.x < -35f);
    }

    [Fact]
    public void HeartsCountAndTheLastOneWinsTheLevel()
    {
        NewGame("easy");
        // Collect polls both halves every half second for a heart to take and fails after 100
        // rounds, so hearts must keep appearing.
        Collect(1);
        Assert.Equal("1", Gameplay.heartCountText.text);
        Assert.Equal("4", Gameplay.heartLevelCount.text);
        Assert.Equal(1, host.main.dataSaved.silverCount);
        Assert.Equal(1, Audio.heartSound.timesPlayed);
        Collect(4);
        Do("wait 1.5");
        Assert.Equal(Constants.GAME_STATE_WIN, host.main.state);
        Assert.True(Shown("finalPanel"));
        Assert.False(Shown("gameplayPanel"));
        Assert.True(Audio.finalMusic.isPlaying);
        // Easy is won with five hearts (1 + 4), and the win writes 5 to all three totals in the
        // save.
        Assert.Equal(5, Saved.allCollected);
        Assert.Equal(5, Saved.silverCount);
        Assert.Equal(5, Saved.best);
    }

    [Fact]
    public void CrashEndsTheRunWithCountdownAndHealMusic()
    {
        NewGame("easy");
        Collect(2);
        Do("hit left", "wait 1");
        Assert.Equal(Constants.GAME_STATE_LOSE, host.main.state);
        Assert.True(Shown("loseGamePanel") && Shown("birdDeadLeft"));
        Assert.False(Shown("gameplayPanel"));
        // After one second of the lose screen the respawn slider has lost roughly a fifth, and a
        // six-second wait empties it in a later test.
        Assert.InRange(Lose.respawnSlider.value, 0.7f, 0.9f);
        Assert.True(Audio.healMusic.isPlaying);
        Assert.Equal("2", Lose.bestCountText.text);
        Assert.Equal(2, Saved.best);
    }

    [Fact]
    public void HealWithSilverPaysAndPlayGoesOn()
    {
        Restart("{\"silverCount\":6}");
        NewGame("easy");
        Collect(1);
        Do("hit right", "click loseGamePanel HealBirds");
        // Six saved silver plus one heart makes seven; the heal leaves 2, so a heal costs 5.
        Assert.Equal(2, Saved.silverCount);
        Assert.True(Shown("starsLeft") && Shown("starsRight"));
        Assert.Equal(1, Audio.healSound.timesPlayed);
        Do("wait 3");
        Assert.Equal(Constants.GAME_STATE_PLAY, host.main.state);
        Assert.True(Shown("gameplayPanel") && Shown("pauseButton"));
        Assert.False(Shown("loseGamePanel"));
        Assert.Equal("1", Gameplay.heartCountText.text);
        Assert.True(host.main.birdLeft.transform.position.y > -3f && host.main.birdRight.transform.position.y > -3f);
        Assert.True(Audio.playMusic.isPlaying);
    }

    [Fact]
    public void HealWithoutSilverIsRefusedAndPausesTheCountdown()
    {
        NewGame("easy");
        // A fresh save holds no silver, so the heal is refused with the block sound and a message.
        Do("hit left", "wait 0.5", "click loseGamePanel HealBirds");
        Assert.Equal(1, Audio.buttonBlockSound.timesPlayed);
        Assert.True(Shown("healMessage"));
        float paused = Lose.respawnSlider.value;
        Do("wait 1");
        // The slider stays put while the message is up and moves again only after the message is
        // closed.
        Assert.Equal(paused, Lose.respawnSlider.value);
        Do("click healMessage Disappear", "wait 1");
        Assert.False(Shown("healMessage"));
        Assert.True(Lose.respawnSlider.value < paused);
        Assert.Equal(Constants.GAME_STATE_LOSE, host.main.state);
    }

    [Fact]
    public void CountdownRunsOutToGameOverAndNoHeal()
    {
        Restart("{\"silverCount\":6}");
        NewGame("easy");
        Do("hit left", "wait 6");
        Assert.Equal(0f, Lose.respawnSlider.value);
        Assert.Equal("Disappear heal birds appear best", host.main.loseGamePanel.GetComponent<Animator>().currentClip);
        Assert.True(Audio.gameOverMusic.isPlaying);
        Do("click loseGamePanel HealBirds", "wait 3");
        // Six silver would pay for a heal (5), so the unchanged count and the lose state show that
        // the heal button does nothing once the countdown has run out.
        Assert.Equal(6, Saved.silverCount);
        Assert.Equal(Constants.GAME_STATE_LOSE, host.main.state);
    }

    [Fact]
    public void LosePanelReplaysOrGoesBackAndReportsTheBest()
    {
        NewGame("normal");
        Collect(1);
        Do("hit left", "click loseGamePanel DisappearTo replay", "wait 1");
        Assert.Equal(Constants.GAME_STATE_PLAY, host.main.state);
        Assert.Equal(Constants.GAME_LEVEL_NORMAL, host.main.currentGameLevel);
        Assert.Equal("0", Gameplay.heartCountText.text);
        Assert.False(Shown("loseGamePanel"));
        Assert.True(Shown("leaderBoardMessage"));
        Do("hit right", "click loseGamePanel DisappearTo back", "wait 1.5");
        Assert.True(Shown("titlePanel"));
        Assert.False(Shown("loseGamePanel") || Shown("birdDeadRight"));
        // The title shows 1 silver, the single heart of the first run, because the second run
        // collected none.
        Assert.Equal("1", host.main.titlePanel.GetComponent<TitlePanelController>().silverHeartCount.text);
        Assert.True(Audio.titleMusic.isPlaying);
        Assert.Equal(1, Saved.best);
    }

    [Fact]
    public void ConfigTogglesApplyPersistAndLeadToCredits()
    {
        Do("wait 1", "click titlePanel DisappearTo config", "wait 1", "toggle music off", "toggle sound off");
        Assert.False(Audio.titleMusic.isPlaying);
        // Restart keeps the same preferences file, so the second start must come up silent from
        // the settings saved in the first.
        Restart();
        Do("wait 1");
        Assert.False(Audio.activeMusic || Audio.activeSound || Audio.titleMusic.isPlaying);
        Do("click titlePanel DisappearTo config", "wait 1");
        Assert.False(host.main.configPanel.GetComponent<ConfigPanelController>().activeMusic.isOn);
        Do("toggle music on");
        Assert.True(Audio.titleMusic.isPlaying);
        Do("click configPanel DisappearTo credits", "wait 1");
        Assert.True(Shown("creditsPanel"));
        Assert.False(Shown("configPanel"));
        Do("click creditsPanel DisappearTo back", "wait 1");
        Assert.True(Shown("configPanel"));
        Do("click configPanel DisappearTo back", "wait 1");
        Assert.True(Shown("titlePanel"));
        Assert.False(Shown("configPanel") || Shown("creditsPanel"));
    }

    [Fact]
    public void CreditsLinkOpensTheAddress()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // OpenURL only prints the address here, so the test reads the console. The finally block
        // gives the console back even if a command fails, since later tests share it.
        Console.SetOut(output);
        try
        {
            Do("wait 1", "click titlePanel DisappearTo config", "wait 1", "click configPanel DisappearTo credits", "wait 1",
                "click creditsPanel OpenUrl https://example.org/credits");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("open url: https://example.org/credits", output.ToString());
    }

    [Fact]
    public void FinalPanelGoesBackToTheTitle()
    {
        NewGame("easy");
        Collect(5);
        Do("wait 1.5", "click finalPanel DisappearTo", "wait 1.5");
        Assert.False(Shown("finalPanel"));
        Assert.True(Shown("titlePanel"));
        Assert.Equal("5", host.main.titlePanel.GetComponent<TitlePanelController>().silverHeartCount.text);
    }

    [Fact]
    public void ShopPausesTheCountdownUntilClosed()
    {
        NewGame("easy");
        Do("hit left", "wait 0.5", "click loseGamePanel OpenShop");
        // The slider is read right after the shop opens, so any drop during the next second would
        // show that the countdown was still running.
        float paused = Lose.respawnSlider.value;
        Do("wait 1");
        Assert.True(Shown("shopPanel"));
        Assert.Equal(paused, Lose.respawnSlider.value);
        Do("click loseGamePanel CloseShop", "wait 1");
        Assert.False(Shown("shopPanel"));
        Assert.True(Lose.respawnSlider.value < paused);
    }

    [Fact]
    public void MessagesHideThemselves()
    {
        Restart("{\"silverCount\":5}");
        NewGame("easy");
        // Five silver is exactly one heal, so the heal goes through; 0.6 seconds later both star
        // effects are gone again.
        Do("hit left", "click loseGamePanel HealBirds", "wait 0.6");
        Assert.False(Shown("starsLeft") || Shown("starsRight"));
        Do("wait 3", "hit left", "click loseGamePanel DisappearTo back", "wait 1.5");
        Assert.True(Shown("leaderBoardMessage"));
        // The check follows the click with no wait, so the message must hide at once.
        Do("click leaderBoardMessage Disappear");
        Assert.False(Shown("leaderBoardMessage"));
    }
}
