/*
 * Command-line flags reach the scene through GameScene's static fields before the first load. A
 * command that throws is reported as a warning, so the loop goes on. Every script gets
 * OnApplicationQuit whether input ends or quit is typed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the engine for the scene "game": reads `wait SECONDS`, `OBJECT METHOD [VALUE]` or `quit` a line at
// a time, runs a frame after each and prints the screen.
const float Step = 0.05f;
// Makes float.Parse and every printed number use a dot as the decimal point, whatever the
// machine's culture.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
GameScene.debug = args.Contains("--debug");
GameScene.reset = args.Contains("--reset");
GameScene.Register();
Application.LoadLevel("game");
// Only the start wipes the save, not a scene that DebugMode reloads.
GameScene.reset = false;
// Awake and Start run only inside a frame, so this one wakes the scripts before the first print.
Engine.Frame(Step);
Show();

string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + string.Join(" ", words));
    // A third word goes as text, which Engine.Call converts to the method's parameter type; a bare
    // object name sends an empty method name, which only warns.
    try
    {
        // wait 1 runs Round(1 / 0.05) = 20 frames; a missing number makes float.Parse throw into
        // the catch.
        if (words[0] == "wait")
            for (int i = (int)Math.Round(float.Parse(words.ElementAtOrDefault(1)) / Step); i > 0; i--)
                Engine.Frame(Step);
        else if (GameObject.Find(words[0]) is var target && target)
            target.SendMessage(words.ElementAtOrDefault(1) ?? "", words.ElementAtOrDefault(2));
        else
            Debug.LogWarning("No object named " + words[0]);
    }
    catch (Exception e)
    {
        Debug.LogWarning(e.Message);
    }
    Engine.Frame(Step);
    Show();
}
Engine.Quit();

static void Show()
{
    var game = Game.Instance;
    var ui = GameUI.Instance;
    var select = Select.Instance;
    var audio = AudioPlayer.Instance;
    var music = audio.loopSoundSource;
    var progress = Progress.Instance;
    var panels = new List<GameObject> { select.selectContainer };
    panels.AddRange(select.items);
    panels.Add(select.gameContainer);
    panels.AddRange(game.scenes);
    panels.AddRange(game.congrats);
    panels.AddRange(new[] { ui.settings, ui.resetQuestion, ui.help });
    // One-shot sounds appear as child objects of Audio, listed by name.
    var sounds = Engine.Objects.Where(o => o.transform.parent == audio.transform).Select(o => o.name).ToList();
    var eyes = GameObject.Find("Eyes");

    Console.WriteLine($"Level {ui.levelLabel.text}  Exp {ui.expLabel.text}  Happy {ui.happyLabel.text}  Hungry {ui.hungryLabel.text}  Energy {ui.energyLabel.text}  Exp bar {ui.expIndicator.fillAmount:0.00}");
    Console.WriteLine("Shown: " + string.Join(" ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
    // Only the first exp button's colour decides greyed or active.
    Console.WriteLine("Exp buttons: " + (game.expButtons[0].color == Color.gray ? "greyed" : "active")
        + (eyes ? "  Eyes: " + (eyes.GetComponent<TweenPosition>().enabled ? "blinking" : "open") : ""));
    Console.WriteLine($"Music: {(music.isPlaying ? music.clip.name : "none")}, volume {music.volume}, pitch {music.pitch}{(music.mute ? ", muted" : "")}"
        + "  Sounds: " + (sounds.Count > 0 ? string.Join(" ", sounds) : "none"));
    Console.WriteLine($"Camera {progress.houseCamera.localPosition}  Time scale {Time.timeScale}");
    Console.WriteLine(string.Join("  ", progress.floors.Select(f => $"{f.name}: stair {f.stairSlider.value:0.00} fader {f.floorFaderTween.value:0.00}")));
    Console.WriteLine();
}
