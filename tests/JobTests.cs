/*
 * Plays each feature of the game scene through calls named by object and method, like the
 * console's commands, and checks the scripts' fields afterwards. Saves are six
 * underscore-separated numbers, which the first test's asserts line up as room index, level, exp,
 * happy, hungry and energy. Values that change with time are compared within a tolerance, and the
 * expected numbers follow from the values that GameScene sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// One short test for each job that the example plays.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartLoadsTheSaveAndRevealsItsFloor()
    {
        Start("1_20_40_80_70_60");
        Assert.Equal((1, 20, 40f, 80f, 70f, 60f), (game.currentSceneIndex, game.level, game.exp, game.happy, game.hungry, game.energy));
        Assert.True(game.scenes[1].activeSelf);
        Assert.False(game.scenes[0].activeSelf);
        var music = AudioPlayer.Instance.loopSoundSource;
        Assert.Equal(("Room2Loop", true, 0f), (music.clip.name, music.isPlaying, music.volume));
        Assert.True(Select.Instance.selectContainer.activeSelf);
        Assert.False(Select.Instance.gameContainer.activeSelf);
        Wait(3);
        // The second floor covers levels 18 to 24, so level 20 puts its stair at (20 − 18) / (24 −
        // 18) = 2/6, and the camera rests on the second pointer at y 6.
        Assert.Equal(6, Progress.Instance.houseCamera.localPosition.y, 2);
        Assert.Equal(0, Progress.Instance.floors[1].floorFaderTween.value, 2);
        Assert.Equal(2 / 6f, Progress.Instance.floors[1].stairSlider.value, 2);

        // With reset, the save is wiped and the scene starts over at level 0 and happy 30.
        Start("1_20_40_80_70_60", reset: true);
        Assert.Equal((0, 30f), (game.level, game.happy));
        Assert.Equal("", Save);
    }

    [Fact]
    public void ChoosingAndOpeningARoomStartsPlay()
    {
        Start(null);
        Click("Select", "SwitchRight");
        Assert.True(Select.Instance.items[1].activeSelf);
        Click("Select", "Load");
        Assert.False(Select.Instance.selectContainer.activeSelf);
        Assert.True(Select.Instance.gameContainer.activeSelf);
        Assert.True(game.isPlay);
        Assert.Equal(0.5f, AudioPlayer.Instance.loopSoundSource.volume);
    }

    [Fact]
    public void PlayDrainsNeedsGrowsExperienceAndGreysTheButtons()
    {
        Start("0_0_0_30_30_30");
        Click("Select", "Open1");
        Wait(2);
        // Over 2 seconds happy drains by about 4 and exp grows by about 4; the bar shows exp /
        // 100.
        Assert.Equal(26, game.happy, 0.2);
        Assert.Equal(4, game.exp, 0.2);
        Assert.Equal(((int)game.hungry).ToString(), GameUI.Instance.hungryLabel.text);
        Assert.Equal(game.exp / 100, GameUI.Instance.expIndicator.fillAmount, 2);
        // By 6 seconds happy is near 30 − 2 × 6 = 18, under the first growth value of 20, so exp
        // holds and the buttons grey out.
        Wait(4);
        float exp = game.exp;
        Assert.All(game.expButtons, b => Assert.Equal((Color.gray, false), (b.color, b.GetComponent<Collider>().enabled)));
        Wait(1);
        Assert.Equal(exp, game.exp);
        // Sleep, Play and Eat each add 30 to one need, which lifts the needs back over the
        // threshold within one frame.
        Click("Game", "UseSleepAction");
        Click("Game", "UsePlayAction");
        Click("Game", "UseEatAction");
        Wait(0.05f);
        Assert.All(game.expButtons, b => Assert.Equal((Color.white, true), (b.color, b.GetComponent<Collider>().enabled)));
    }

    [Fact]
    public void SleepPlayAndEatAlwaysRestoreAndTheOthersGiveExperienceAboveTheThreshold()
    {
        Start("0_0_0_10_10_10");
        // With needs at 10, Work is refused outright: exp stays 0 and happy keeps 10 despite
        // Work's −10.
        Click("Game", "UseWorkAction");
        Assert.Equal((0f, 10f), (game.exp, game.happy));
        Click("Game", "UseSleepAction");
        Click("Game", "UsePlayAction");
        Click("Game", "UseEatAction");
        Assert.Equal((40f, 40f, 40f), (game.happy, game.hungry, game.energy));
        // From needs of 40, Training, Study and Work give exp 10 + 15 + 20 = 45, happy 40 − 5 − 10
        // − 10 = 15, hungry 40 − 5 − 5 − 10 = 20 and energy 40 − 10 − 5 − 10 = 15.
        Click("Game", "UseTrainigAction");
        Click("Game", "UseStudyAction");
        Click("Game", "UseWorkAction");
        Assert.Equal((45f, 15f, 20f, 15f), (game.exp, game.happy, game.hungry, game.energy));
    }

    [Fact]
    public void LevelUpSavesAndPlaysItsSound()
    {
        // At level 3 with exp 99, one second of growth passes 100: level 4, exp restarts near 0,
        // and the save holds exp 0.
        Start("0_3_99_90_90_90");
        Click("Select", "Open1");
        Wait(1);
        Assert.Equal(4, game.level);
        Assert.True(game.exp < 2);
        Assert.StartsWith("0_4_0_", Save);
        Assert.True(Sounding("OneShotObject_LvlUp"));
        Wait(1);
        Assert.False(Sounding("OneShotObject_LvlUp"));
    }

    [Fact]
    public void ANewAgeCongratulatesAndClosingItMovesUpAFloor()
    {
        // Level 17 is the last of Floor1. One more level reaches 18, the second floor's first
        // level, which opens the first congratulation, switches to Room2 and pauses time.
        Start("0_17_99_90_90_90");
        Wait(3);
        Click("Select", "Open1");
        Wait(1);
        Assert.Equal(18, game.level);
        Assert.True(game.congrats[0].activeSelf);
        Assert.True(game.scenes[1].activeSelf);
        Assert.False(game.scenes[0].activeSelf);
        Assert.Equal("Room2Loop", AudioPlayer.Instance.loopSoundSource.clip.name);
        Assert.True(Sounding("OneShotObject_Congrat"));
        Assert.Equal(0, Time.timeScale);
        Click("Game", "CloseOpenedCongrat");
        Assert.False(game.congrats[0].activeSelf);
        Assert.True(Select.Instance.selectContainer.activeSelf);
        Wait(4);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0.5f, Progress.Instance.floors[0].floorFaderTween.value, 2);
        Assert.Equal(6, Progress.Instance.houseCamera.localPosition.y, 2);
        Assert.Equal(0, Progress.Instance.floors[1].floorFaderTween.value, 2);

        // The new age's threshold of 25 holds at once.
        game.happy = game.hungry = game.energy = 22;
        // Needs of 22 pass the first age's 20 but not the second's 25, so exp stays 0.
        Click("Select", "Open2");
        Wait(0.5f);
        Assert.Equal(0, game.exp);
    }

    [Fact]
    public void LeavingARoomStopsPlayMovesTheStairAndShowsAnAd()
    {
        Start("0_9_0_90_90_90");
        // Progress is stopped first, so the stair reaching 9 / 17 (level 9 within Floor1's 0 to
        // 17) shows that leaving the room moves it again.
        Click("Progress", "StopCoroutines");
        Click("Select", "Open1");
        Click("GameUI", "ShowSettings");
        Assert.Contains("interstitial", Printed(() => Click("Select", "Close")));
        Assert.True(Select.Instance.selectContainer.activeSelf);
        Assert.False(game.isPlay);
        Assert.False(GameUI.Instance.settingsContainer.activeSelf);
        Assert.Equal(0, AudioPlayer.Instance.loopSoundSource.volume);
        Wait(3);
        Assert.Equal(9 / 17f, Progress.Instance.floors[0].stairSlider.value, 2);
    }

    [Fact]
    public void SettingsPauseAndSwapTheirPanels()
    {
        Start(null);
        Click("Select", "Open1");
        Click("GameUI", "ShowSettings");
        var ui = GameUI.Instance;
        Assert.Equal((0f, true), (Time.timeScale, ui.settings.activeInHierarchy));
        Click("GameUI", "ToggleResetQuestion");
        Assert.Equal((false, true), (ui.settings.activeInHierarchy, ui.resetQuestion.activeInHierarchy));
        Click("GameUI", "ToggleResetQuestion");
        Click("GameUI", "ToggleHelp");
        Assert.Equal((false, true), (ui.settings.activeInHierarchy, ui.help.activeInHierarchy));
        Click("GameUI", "ToggleHelp");
        Click("CloseSettings", "OnClick");
        Assert.Equal((1f, false), (Time.timeScale, ui.settingsContainer.activeSelf));
        Click("GameUI", "ShowSettings");
        Click("GameUI", "CloseSettings");
        Assert.Equal((1f, false), (Time.timeScale, ui.settingsContainer.activeSelf));
    }

    [Fact]
    public void ResetGameRemovesTheSave()
    {
        Start("0_5_0_50_50_50");
        Click("Game", "ResetGame");
        Assert.Equal("", Save);
    }

    [Fact]
    public void QuittingSavesAndTheNextStartResumes()
    {
        Start("0_3_50_60_60_60");
        Click("Select", "Open1");
        Click("Game", "UseWorkAction");
        Engine.Quit();
        // Work adds 20 exp and takes 10 from each need: 50 + 20 = 70 and 60 − 10 = 50, written to
        // the save on quit.
        Assert.Equal("0_3_70_50_50_50", Save);
        Load();
        Assert.Equal((3, 70f, 50f), (game.level, game.exp, game.energy));
    }

    [Fact]
    public void SoundsPlayByKeyAndTheLoopTakesMutePitchAndVolume()
    {
        Start(null);
        Assert.Equal(9, SoundManager.Instance.clips.Length);
        Click("Sounds", "PlaySound", "Click");
        Assert.True(Sounding("OneShotObject_Click"));
        Click("Sounds", "PlayLoop", "MenuLoop");
        var music = AudioPlayer.Instance.loopSoundSource;
        Assert.Equal(("MenuLoop", true), (music.clip.name, music.isPlaying));
        Click("Audio", "StopLoopSound");
        Assert.Equal((null, false), (music.clip, music.isPlaying));
        // The values go as text and are converted to bool and float; mute reaches every source.
        Click("Audio", "MuteSounds", "true");
        Click("Audio", "SetLoopPitch", "1.5");
        Click("Audio", "SetLoopVolume", "0.8");
        Assert.All(AudioPlayer.Instance.sources, s => Assert.True(s.mute));
        Assert.Equal((1.5f, 0.8f), (music.pitch, music.volume));
    }

    [Fact]
    public void TheEyesBlinkAgainAfterARandomDelay()
    {
        Start(null);
        Click("Select", "Open1");
        var blink = GameObject.Find("Eyes").GetComponent<TweenPosition>();
        int blinks = 0;
        // 220 frames of 0.05 seconds is 11 seconds; each off-to-on change of the blink tween
        // counts as one blink.
        for (int frame = 0; frame < 220; frame++)
        {
            bool was = blink.enabled;
            Wait(0.05f);
            blinks += !was && blink.enabled ? 1 : 0;
        }
        Assert.True(blinks >= 2);
    }

    [Fact]
    public void DebugModeReloadsAtAnAgeOrRemovesItself()
    {
        Start(null, debug: true);
        // Reloads at the third room: the save becomes room index 2, level 25 (the third floor's
        // first level) and needs of 100.
        Click("Debug", "OpenScene3");
        Wait(0.05f);
        Assert.Equal("2_25_0_100_100_100", Save);
        Assert.Equal((25, 2), (game.level, game.currentSceneIndex));
        Assert.True(game.scenes[2].activeSelf);

        Start(null);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Debug");
    }

    [Fact]
    public void StoppingTheCameraAndStairAnimations()
    {
        Start("0_9_0_90_90_90");
        // Stopping Progress's coroutines at once leaves Floor1 at its built fader of 0.5 and stair
        // of 0.
        Click("Progress", "StopCoroutines");
        Wait(3);
        Assert.Equal((0.5f, 0f), (Progress.Instance.floors[0].floorFaderTween.value, Progress.Instance.floors[0].stairSlider.value));

        Start("0_9_0_90_90_90");
        Wait(3);
        // Five Work actions add 100 exp, taking level 9 to 10, yet the stopped stair stays at 9 /
        // 17 instead of 10 / 17.
        Click("Floor1", "StopUpdateStair");
        Click("Select", "Open1");
        for (int i = 0; i < 5; i++)
            Click("Game", "UseWorkAction");
        Wait(0.5f);
        Assert.Equal(10, game.level);
        Assert.Equal(9 / 17f, Progress.Instance.floors[0].stairSlider.value, 2);
    }
}
