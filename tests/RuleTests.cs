/*
 * Runs xunit facts against the game through the GameTest base. Each test starts a new game or
 * restarts, drives play with Do command strings, then checks state, UI text, audio counters and
 * bird velocity. Spawned samples obstacles every half second of game time, so one obstacle appears
 * once for each sample it is in play. The facts cover level-bound obstacles, endless mode, muted
 * audio, input, ignored contacts and the removed-ads layout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    float Rise(GameObject bird)
    {
        // Positive means the bird is rising after a flap; negative means it is falling.
        return bird.GetComponent<Rigidbody2D>().velocity.y;
    }

    // Every obstacle that comes into play during a run, with the height of its Up part and the
    // pieces shown under it.
    (GameObject obstacle, string level, float up, string[] pieces)[] Spawned(float seconds)
    {
        // Takes seconds / 0.5 samples, truncated, so 30 seconds gives 60 waits. Obstacles at y of
        // -50 or below are left out as not in play.
        return Enumerable.Range(0, (int)(seconds / 0.5f)).SelectMany(i =>
        {
            Do("wait 0.5");
            return Object.FindObjectsOfType<ObstacleItemController>().Where(o => o.transform.position.y > -50f).Select(o =>
            {
                Transform up = o.transform.Find("Up");
                // Only the active children of Up are named, so pieces shows what is visible at
                // that sample.
                return (o.gameObject, o.level, up.localPosition.y, Enumerable.Range(0, up.childCount).Select(up.GetChild)
                    .Where(c => c.gameObject.activeSelf).Select(c => c.gameObject.name).ToArray());
            }).ToArray();
        }).ToArray();
    }

    [Fact]
    public void ObstaclesKeepToTheLevelAndItsGap()
    {
        NewGame("easy");
        var easy = Spawned(30f);
        Assert.True(easy.Length > 10);
        // Each easy sample must carry level easy and an Up height of exactly 1.5.
        Assert.All(easy, o => Assert.Equal(("easy", 1.5f), (o.level, o.up)));
        Restart();
        NewGame("hard");
        var hard = Spawned(30f);
        Assert.Contains(hard, o => o.level != "easy");
        Assert.All(hard, o => Assert.True(o.level != "endless" && o.up == 1f));
    }

    [Fact]
    public void EndlessHidesTheLevelCounterAndIsNeverWon()
    {
        NewGame("endless");
        Assert.False(Shown("heartsLevelPanel"));
        Collect(2);
        Assert.Equal(Constants.GAME_STATE_PLAY, host.main.state);
        Assert.Equal("2", Gameplay.heartCountText.text);
        // Every pooled obstacle of a side comes into play, and each piece under Up shows at times.
        // Placed obstacles never go back to the pool here, so they stay on their side.
        var left = Spawned(90f).Where(o => o.obstacle.transform.position.x < 0f).ToArray();
        // Ten distinct left obstacles, and three distinct piece names across all their samples.
        Assert.Equal(10, left.Select(o => o.obstacle).Distinct().Count());
        Assert.Equal(3, left.SelectMany(o => o.pieces).Distinct().Count());
    }

    [Fact]
    public void MusicAndSoundOffSilenceTheGame()
    {
        Do("wait 1", "click titlePanel DisappearTo config", "wait 1", "toggle music off", "toggle sound off",
            "click configPanel DisappearTo back", "wait 1.5", "click titlePanel DisappearTo easy game", "wait 1.5", "tap left");
        Collect(1);
        Do("hit left", "wait 1");
        // Every music source must be stopped, and the flap, heart and hit effects must each report
        // zero plays.
        Assert.DoesNotContain(new[] { Audio.titleMusic, Audio.playMusic, Audio.healMusic }, s => s.isPlaying);
        Assert.All(new[] { Audio.flySound, Audio.heartSound, Audio.hitSound }, s => Assert.Equal(0, s.timesPlayed));
    }

    [Fact]
    public void KeysAndMouseFlapButNotThePauseButton()
    {
        NewGame("easy");
        Do("key z");
        // Key z flaps only the left bird, so right keeps falling; key m later does the reverse.
        Assert.True(Rise(host.main.birdLeft) > 0f && Rise(host.main.birdRight) < 0f);
        // This click is expected not to flap the right bird, while the click at 100 100 does.
        Do("wait 1", "mouse 1240 680");
        Assert.True(Rise(host.main.birdRight) < 0f);
        Do("mouse 100 100");
        Assert.True(Rise(host.main.birdRight) > 0f);
        Do("wait 1", "key m");
        Assert.True(Rise(host.main.birdRight) > 0f && Rise(host.main.birdLeft) < 0f);
    }

    [Fact]
    public void UpLimitAndContactsAfterALossAreIgnored()
    {
        NewGame("easy");
        Do("hit left Up Limit");
        Assert.Equal(Constants.GAME_STATE_PLAY, host.main.state);
        Assert.Equal(0, Audio.hitSound.timesPlayed);
        Do("wait 3", "hit left", "wait 1");
        float countdown = Lose.respawnSlider.value;
        Do("hit right", "heart left");
        // Contacts after the loss must not push the respawn countdown back up, nor add silver.
        Assert.True(Lose.respawnSlider.value <= countdown);
        Assert.Equal(0, host.main.dataSaved.silverCount);
    }

    [Fact]
    public void RemovedAdsLowerTheGroundAndAskForNoBanner()
    {
        Restart("{\"removeAds\":true}");
        Do("wait 1");
        Assert.Null(host.main.googleAds.GetComponent<GoogleAds>().bannerView);
        // With ads removed, the ground item sits at a local height of -4.55.
        Assert.Equal(-4.55f, GameObject.Find("ground").transform.Find("item").localPosition.y);
    }
}
