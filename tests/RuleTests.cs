/*
 * Checks the game's rules through the Scene helpers, with each test opening with Start so that
 * saved data and the scene are reset first. Click sends a message to a scene object, and Wait runs
 * frames for the given number of seconds. The first tests cover the save string, need limits, the
 * experience threshold and the carousel. The last three call AudioPlayer directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The rules that the jobs rest on, grouped, and AudioPlayer's branches that no job takes.
/// </summary>
public class RuleTests
{
    [Fact]
    public void TheSaveStringTruncatesAndEachLevelBoundPicksItsAge()
    {
        Start(null);
        (game.exp, game.happy, game.hungry, game.energy) = (57.9f, 80.6f, 64f, 90.99f);
        // Each level sits at one side of an age bound, so the age in the save changes at 18, 25,
        // 34 and 60.
        foreach (var (level, age) in new[] { (17, 0), (18, 1), (24, 1), (25, 2), (33, 2), (34, 3), (59, 3), (60, 4) })
        {
            game.level = level;
            game.SaveGame();
            // The save string is ordered age, level, exp, happy, hungry, energy, and 57.9 and
            // 90.99 must come out as 57 and 90, so values are truncated rather than rounded.
            Assert.Equal(age + "_" + level + "_57_80_64_90", Save);
        }
    }

    [Fact]
    public void NeedsStayWithinZeroAndTheMaximum()
    {
        Start("0_0_0_90_1_50");
        Click("Select", "Open1");
        Click("Game", "UsePlayAction");
        Wait(1);
        Assert.Equal(98, game.happy, 0.2);
        // With hungry starting at 1, the play action plus a second of frames must stop it at
        // exactly 0, not below.
        Assert.Equal(0, game.hungry);
    }

    [Fact]
    public void ExperienceAndItsActionsNeedEveryNeedAtOrAboveTheThreshold()
    {
        Start("0_0_0_20_20_20");
        Click("Game", "UseWorkAction");
        Assert.Equal(20f, game.exp);
        Click("Game", "UseStudyAction");
        Assert.Equal(20f, game.exp);

        Start("0_0_0_20_20_20");
        // Needs stop falling here, so every need stays at 20 during Wait and only the energy
        // change below can stop the gain.
        game.parametersDownSpeed = 0;
        Click("Select", "Open1");
        Wait(1);
        // This is 2 experience for one second at the threshold.
        Assert.Equal(2, game.exp, 0.01);
        game.energy = 19.9f;
        Wait(1);
        Assert.Equal(2, game.exp, 0.01);
    }

    [Fact]
    public void TheCarouselWrapsBothWays()
    {
        Start(null);
        var items = Select.Instance.items;
        Click("Select", "SwitchLeft");
        // From the first item, left must wrap to index 5, and right must come back to index 0.
        Assert.Equal(new[] { items[5] }, items.Where(i => i.activeSelf));
        Click("Select", "SwitchRight");
        Assert.Equal(new[] { items[0] }, items.Where(i => i.activeSelf));
    }

    /// <summary>
    /// First throws if SoundManager has no clip by that name.
    /// </summary>
    static AudioClip Clip(string name) => SoundManager.Instance.clips.First(c => c.name == name);

    [Fact]
    public void ANamedLoopPlaysBesideTheMusicUntilItIsStopped()
    {
        Start(null);
        var audio = AudioPlayer.Instance;
        audio.PlayLoopSound(Clip("MenuLoop"), 0, "rain");
        audio.SetLoopVolume(0.3f);
        // A named loop gets its own object, "LoopSoundObject_" plus the name, apart from the main
        // loop source.
        var rain = Engine.Objects.Single(o => o.name == "LoopSoundObject_rain").GetComponent<AudioSource>();
        Assert.Equal(("MenuLoop", true, true, 0.3f), (rain.clip.name, rain.loop, rain.isPlaying, rain.volume));
        Assert.Equal("Room1Loop", audio.loopSoundSource.clip.name);
        audio.StopLoopSound("rain");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "LoopSoundObject_rain");
        Assert.True(audio.loopSoundSource.isPlaying);
    }

    [Fact]
    public void ADelayedLoopPlaysAfterItsDelayUnlessStopped()
    {
        Start(null);
        var audio = AudioPlayer.Instance;
        // Stopping the scene's loop first means isPlaying reflects only the delayed clip.
        audio.StopLoopSound();
        audio.PlayLoopSound(Clip("MenuLoop"), 1);
        Wait(0.8f);
        Assert.False(audio.loopSoundSource.isPlaying);
        Wait(0.3f);
        Assert.Equal(("MenuLoop", true), (audio.loopSoundSource.clip.name, audio.loopSoundSource.isPlaying));

        audio.StopLoopSound();
        audio.PlayLoopSound(Clip("MenuLoop"), 1);
        // Stopping before the delay ends must cancel the pending start.
        audio.StopLoopSound();
        Wait(1.5f);
        Assert.False(audio.loopSoundSource.isPlaying);
    }

    [Fact]
    public void AClipMissingFromResourcesOrNoneWarnsAndPlaysNothing()
    {
        Start(null);
        // Renaming a loaded clip means its name no longer matches any resource.
        var missing = (AudioClip)Resources.LoadAll("Sounds")[0];
        missing.name = "Missing";
        Assert.Contains("Missing", Printed(() => AudioPlayer.Instance.PlaySound(missing), error: true));
        Assert.Contains("not attached", Printed(() => AudioPlayer.Instance.PlayLoopSound(null), error: true));
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("OneShotObject"));
        Assert.Equal("Room1Loop", AudioPlayer.Instance.loopSoundSource.clip.name);
    }
}
