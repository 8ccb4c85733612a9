/*
 * Builds the scene named "game" entirely in code: Register stores Build with the Engine, and each
 * load of that name runs Build again from an empty object list. Build only creates objects and
 * fills the scripts' inspector fields. No script runs until the next Engine.Frame wakes the active
 * ones, so every cross-reference is in place before any Awake or Start reads it.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene "game", built in code in the order Unity would load it, with plain inspector values.
/// </summary>
public static class GameScene
{
    public static bool debug;
    /// <summary>
    /// Copied into Game.resetPrefsOnStart at each build, so its value at load time decides whether
    /// that build's Game wipes the save.
    /// </summary>
    public static bool reset;

    public static void Register() => Engine.AddScene("game", Build);

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        // Inactive objects and their children are skipped by Awake, Start, Update and
        // GameObject.Find until the whole parent chain is active.
        obj.SetActive(active);
        return obj;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    static PlayerAction Action(int exp, int happy, int hungry, int energy) =>
        new PlayerAction { expValue = exp, happyValue = happy, hungryValue = hungry, energyValue = energy };

    /// <summary>
    /// Disabled, a tween gets no Update and keeps the values set here until PlayForward enables it.
    /// </summary>
    static T Still<T>(T tween) where T : UITweener
    {
        tween.enabled = false;
        return tween;
    }

    static void Build()
    {
        var audio = Make<AudioPlayer>("Audio");
        audio.oneShotSoundsSource = audio.gameObject.AddComponent<AudioSource>();
        audio.loopSoundSource = audio.gameObject.AddComponent<AudioSource>();
        audio.sources = new[] { audio.oneShotSoundsSource, audio.loopSoundSource };

        var sounds = Make<SoundManager>("Sounds");
        // One clip per WAV under Resources/Sounds, sorted by path; each file name must name a
        // SoundKey member, or Enum.Parse throws and the build stops.
        sounds.clips = Resources.LoadAll("Sounds").Cast<AudioClip>().ToArray();
        // Index-aligned with clips: clipsKey[i] is the key for clips[i].
        sounds.clipsKey = sounds.clips.Select(clip => Enum.Parse<SoundKey>(clip.name)).ToArray();
        sounds.aPlayer = audio;

        var selectContainer = Make("SelectContainer");
        var gameContainer = Make("GameContainer");

        var game = Make<Game>("Game");
        game.resetPrefsOnStart = reset;
        // Training, Sleep, Play, Study, Work, Eat.
        game.playerActions = new[] { Action(10, -5, -5, -10), Action(0, 0, 0, 30), Action(0, 30, 0, 0),
            Action(15, -10, -5, -5), Action(20, -10, -10, -10), Action(0, 0, 30, 0) };
        game.parametersToExpGrowValues = new[] { 20, 25, 30, 35, 40 };
        // Room1 alone starts active, and all rooms sit under GameContainer, so none shows while it
        // is hidden.
        game.scenes = Enumerable.Range(1, 5).Select(i => Make("Room" + i, gameContainer, i == 1)).ToArray();
        game.congrats = Enumerable.Range(1, 4).Select(i => Make("Congrat" + i, null, false)).ToArray();
        game.expButtons = new[] { "Training", "Study", "Work" }.Select(name => Make<UI2DSprite>(name, gameContainer)).ToArray();
        foreach (var button in game.expButtons)
            button.gameObject.AddComponent<Collider>();
        game.sounds = sounds;

        var ui = Make<GameUI>("GameUI");
        ui.levelLabel = Make<UILabel>("LevelLabel", ui.gameObject);
        ui.expLabel = Make<UILabel>("ExpLabel", ui.gameObject);
        ui.happyLabel = Make<UILabel>("HappyLabel", ui.gameObject);
        ui.hungryLabel = Make<UILabel>("HungryLabel", ui.gameObject);
        ui.energyLabel = Make<UILabel>("EnergyLabel", ui.gameObject);
        ui.expIndicator = Make<UI2DSprite>("ExpBar", ui.gameObject);
        // Settings shows only once its hidden container opens; the reset question and help start
        // off.
        ui.settingsContainer = Make("SettingsContainer", ui.gameObject, false);
        ui.settings = Make("Settings", ui.settingsContainer);
        ui.resetQuestion = Make("ResetQuestion", ui.settingsContainer, false);
        ui.help = Make("Help", ui.settingsContainer, false);
        Make<CloseParent>("CloseSettings", ui.settingsContainer);

        var select = Make<Select>("Select");
        select.selectContainer = selectContainer;
        select.gameContainer = gameContainer;
        select.items = Enumerable.Range(1, 6).Select(i => Make("Item" + i, selectContainer, false)).ToArray();

        var progress = Make<Progress>("Progress");
        progress.cameraTween = Still(Make<TweenPosition>("HouseCamera", progress.gameObject));
        progress.houseCamera = progress.cameraTween.transform;
        // Pointer heights are 2 + 4 × i, so 2, 6, 10, 14 and 18; the tests expect y 6 once the
        // second floor is current.
        progress.cameraPointers = Enumerable.Range(0, 5).Select(i => Make("CameraPointer" + (i + 1), progress.gameObject).transform).ToArray();
        for (int i = 0; i < 5; i++)
            progress.cameraPointers[i].localPosition = new Vector3(0, 2 + 4 * i, 0);
        progress.dragColliders = new[] { Make<Collider>("Drag", progress.gameObject) };
        // Floor i covers firstLevels[i] to firstLevels[i + 1] − 1: Floor1 covers 0 to 17, Floor2
        // 18 to 24 and Floor5 60 to 100.
        int[] firstLevels = { 0, 18, 25, 34, 60, 101 };
        progress.floors = Enumerable.Range(0, 5).Select(i => Make<ProgressFloor>("Floor" + (i + 1), progress.gameObject)).ToArray();
        for (int i = 0; i < 5; i++)
        {
            var floor = progress.floors[i];
            floor.floorLevels = new Vector2(firstLevels[i], firstLevels[i + 1] - 1);
            floor.stairSlider = floor.gameObject.AddComponent<UISlider>();
            // Every floor starts dimmed, with its character and slider thumb hidden.
            floor.floorFaderTween = Still(floor.gameObject.AddComponent<TweenAlpha>());
            floor.floorFaderTween.value = 0.5f;
            floor.characterTween = Still(floor.gameObject.AddComponent<TweenAlpha>());
            floor.characterTween.value = 0;
            floor.sliderThumbTween = Still(floor.gameObject.AddComponent<TweenAlpha>());
            floor.sliderThumbTween.value = 0;
        }

        // Eyes lives under Room1, so GameObject.Find sees it only while Room1 and GameContainer
        // are both active.
        var eyes = Make<EyesController>("Eyes", game.scenes[0]);
        var blink = Still(eyes.gameObject.AddComponent<TweenPosition>());
        blink.duration = 0.2f;
        // When played, the blink moves from the default localPosition down by 0.1 over 0.2 seconds
        // of scaled time.
        blink.to = new Vector3(0, -0.1f, 0);

        Make<DebugMode>("Debug").enable = debug;
        Make<AdMob>("AdMob");
    }
}
