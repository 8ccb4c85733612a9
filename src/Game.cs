/*
 * Runs the game loop: while isPlay is set, each frame drains happy, hungry and energy, and grows
 * exp only when all three are at or above the current scene's threshold. Every 100 exp gives a
 * level. Reaching level 18, 25, 34 or 60 moves currentSceneIndex forward, shows a congrats object
 * and sets timeScale to 0 until CloseOpenedCongrat resumes play and hands over to Select and
 * Progress. Progress is saved to PlayerPrefs as an underscore-joined string on level-up and on
 * quit. It is loaded in Start, before LoadScene applies the saved scene and its threshold.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts read it from Start or later, as GameUI and Progress do.
    /// </summary>
    public static Game Instance;

    [Header("Static values:")]
    public bool resetPrefsOnStart;
    public float happy = 30;
    public float hungry = 30;
    public float energy = 30;
    /// <summary>
    /// Upper bound for the clamp in ParametersUpdate; values raised by actions stay above it until
    /// that clamp runs.
    /// </summary>
    public int maxParametrValue = 100;
    public float expGrowSpeed = 2f;
    public float parametersDownSpeed = 2f;
    public PlayerAction[] playerActions;
    /// <summary>
    /// Per-scene exp threshold indexed by currentSceneIndex; it needs an entry for each index from
    /// 0 to 4 that CheckForScene can reach.
    /// </summary>
    public int[] parametersToExpGrowValues;

    [Header("Dynamic values:")]
    public bool isPlay = false;
    public int level = 0;
    public float exp = 0;
    public int currentSceneIndex = 0;
    /// <summary>
    /// Cleared on a scene change and set on an ordinary level-up; Progress.FadeOutNextFloor reads
    /// it to decide whether to advance the stair after a fade.
    /// </summary>
    public bool needToUpdateStairs;

    [Header("References:")]
    public GameObject[] scenes;
    public GameObject[] congrats;
    public UI2DSprite[] expButtons;
    /// <summary>
    /// Remembers the greyed state so ExpButtonsCheck touches the buttons only when the state flips,
    /// not every frame.
    /// </summary>
    public bool expButtonsDisabled;

    /// <summary>
    /// The default 50 is replaced in LoadScene, which runs from Start before any Update.
    /// </summary>
    private int currentParametersWorkValue = 50;
    private string saveName = "GameData";
    /// <summary>
    /// Index into congrats of the panel last shown, so CloseOpenedCongrat hides the matching one.
    /// </summary>
    int openedCongrat;

    /// <summary> SOUNDS </summary>
    public SoundManager sounds;


    void Awake()
    {
        // Keeps the screen from dimming during play.
        Instance = this; Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Deletes every PlayerPrefs key, the save included, before Start runs LoadGame, so the
        // inspector defaults are used.
        if (resetPrefsOnStart)
        {
            PlayerPrefs.DeleteAll();
        }
    }


    void Start () 
    {
        LoadGame();
	}

    void Update()
    {
        if (isPlay)
        {
            ParametersUpdate();
            ExpUpdate();
        }
    }

    /// <summary>
    /// Enables the per-frame drain and exp growth and raises the background loop to half volume.
    /// </summary>
    public void Open(int index)
    {
        isPlay = true;
        AudioPlayer.Instance.SetLoopVolume(0.5f);
    }

    /// <summary>
    /// CloseSettings also sets timeScale back to 1. The stair camera move is then replayed, the
    /// loop muted, and an interstitial shown only when an AdMob instance exists.
    /// </summary>
    public void Close()
    {
        isPlay = false;
        GameUI.Instance.CloseSettings();
        Progress.Instance.UpdateStairs();
        AudioPlayer.Instance.SetLoopVolume(0);
        if (AdMob.Instance)
        {
            AdMob.Instance.ShowInterstitialBanner();
        }
    }

    // EXP

    void ExpUpdate()
    {
        // Exp grows only while all three values sit at or above the scene threshold; with
        // expGrowSpeed 2 a level takes about 50 seconds of such play.
        if (happy >= currentParametersWorkValue && hungry >= currentParametersWorkValue && energy >= currentParametersWorkValue)
        {
            exp += expGrowSpeed * Time.deltaTime;
        }
            
        CheckForLevelUp();
    }

    void CheckForLevelUp()
    {
        // Any surplus over 100 is dropped: an action taking exp from 95 to 130 gives one level and
        // leaves 0 exp.
        if (exp >= 100)
        {
            level++;
            exp = 0;

            CheckForScene();

            // Saved after CheckForScene so the new scene and level are stored together.
            SaveGame();
            sounds.PlaySound(SoundKey.LvlUp);
        }
    }

    void LoadScene()
    {
        currentParametersWorkValue = parametersToExpGrowValues[currentSceneIndex];

        // Scene 0 is left as set up in the scene; for any other saved index it is hidden and the
        // saved scene is shown.
        if (currentSceneIndex != 0)
        {
            scenes[0].SetActive(false);
            scenes[currentSceneIndex].SetActive(true);
        }

        PlaySceneClip();
    }

    void CheckForScene()
    {
        // The four branches differ only in the congrats index. Their levels match the band edges
        // in GetSceneIndex, so the index that SaveGame recomputes agrees with the one set here.
        if (level == 18)
        {
            openedCongrat = 0;
            congrats[openedCongrat].SetActive(true);
            scenes[currentSceneIndex].SetActive(false);
            currentSceneIndex++;
            scenes[currentSceneIndex].SetActive(true);
            // timeScale 0 makes Time.deltaTime zero, which freezes the drain and exp growth until
            // CloseOpenedCongrat resumes.
            PauseGame();
            needToUpdateStairs = false;
            sounds.PlaySound(SoundKey.Congrat);
            PlaySceneClip();

        } else if (level == 25)
        {
            openedCongrat = 1;
            congrats[openedCongrat].SetActive(true);
            scenes[currentSceneIndex].SetActive(false);
            currentSceneIndex++;
            scenes[currentSceneIndex].SetActive(true);
            PauseGame();
            needToUpdateStairs = false;
            sounds.PlaySound(SoundKey.Congrat);
            PlaySceneClip();

        }
        else if (level == 34)
        {
            openedCongrat = 2;
            congrats[openedCongrat].SetActive(true);
            scenes[currentSceneIndex].SetActive(false);
            currentSceneIndex++;
            scenes[currentSceneIndex].SetActive(true);
            PauseGame();
            needToUpdateStairs = false;
            sounds.PlaySound(SoundKey.Congrat);
            PlaySceneClip();

        }
        else if (level == 60)
        {
            openedCongrat = 3;
            congrats[openedCongrat].SetActive(true);
            scenes[currentSceneIndex].SetActive(false);
            currentSceneIndex++;
            scenes[currentSceneIndex].SetActive(true);
            PauseGame();
            needToUpdateStairs = false;
            sounds.PlaySound(SoundKey.Congrat);
            PlaySceneClip();

        }
        else
        {
            needToUpdateStairs = true;
        }
        // Re-read after any scene change so the new threshold applies on the next frame.
        currentParametersWorkValue = parametersToExpGrowValues[currentSceneIndex];
    }

    public void CloseOpenedCongrat()
    {
        // Play stays off while the selection screen is shown; UpdateAge then runs the floor fade
        // and camera move to the new scene.
        isPlay = false;
        congrats[openedCongrat].SetActive(false);
        ResumeGame();
        Select.Instance.ShowSelect();
        Progress.Instance.UpdateAge();
        sounds.PlaySound(SoundKey.Click);
    }

    void PlaySceneClip()
    {
        // The loop volume is muted here; Open raises it to 0.5 when play starts.
        AudioPlayer.Instance.SetLoopVolume(0);

        switch (currentSceneIndex)
        {
            case 0:
                sounds.PlayLoop(SoundKey.Room1Loop);
                break;

            case 1:
                sounds.PlayLoop(SoundKey.Room2Loop);
                break;

            case 2:
                sounds.PlayLoop(SoundKey.Room3Loop);
                break;

            case 3:
                sounds.PlayLoop(SoundKey.Room4Loop);
                break;

            case 4:
                sounds.PlayLoop(SoundKey.Room5Loop);
                break;
        }
    }

    // PARAMETERS

    void ParametersUpdate()
    {
        // Each value drains only while positive and is then clamped into 0..maxParametrValue.
        if (happy > 0)
        {
            happy -= parametersDownSpeed * Time.deltaTime;
        }
        if (hungry > 0)
        {
            hungry -= parametersDownSpeed * Time.deltaTime;
        }
        if (energy > 0)
        {
            energy -= parametersDownSpeed * Time.deltaTime;
        }

        happy = Mathf.Clamp(happy, 0, maxParametrValue);
        hungry = Mathf.Clamp(hungry, 0, maxParametrValue);
        energy = Mathf.Clamp(energy, 0, maxParametrValue);

        ExpButtonsCheck();
    }

    void ExpButtonsCheck()
    {
        // Greys out the buttons when any value is at or below the threshold, and re-enables them
        // only once all three are at or above it. With threshold 50 and values 60/40/70, the
        // buttons stay grey until hungry reaches 50.
        if (!expButtonsDisabled && (happy <= currentParametersWorkValue || hungry <= currentParametersWorkValue || energy <= currentParametersWorkValue))
        {
            expButtonsDisabled = true;
            foreach (var item in expButtons)
            {
                item.GetComponent<Collider>().enabled = false;
                item.color = Color.gray;
            }
        }
        else
        {
            if (expButtonsDisabled && happy >= currentParametersWorkValue && hungry >= currentParametersWorkValue && energy >= currentParametersWorkValue)
            {
                expButtonsDisabled = false;
                foreach (var item in expButtons)
                {
                    item.GetComponent<Collider>().enabled = true;
                    item.color = Color.white;
                }
            }
        }
    }

    public static void PauseGame()
    {
        // A global setting that also stalls WaitForSeconds waits, which is why Progress resumes
        // time before animating.
        Time.timeScale = 0;
    }

    public static void ResumeGame()
    {
        Time.timeScale = 1;
    }

    // SAVE LOAD

    public int GetSceneIndex()
    {
        // Level bands: 0–17 → 0, 18–24 → 1, 25–33 → 2, 34–59 → 3, 60 and above → 4; level 30 gives
        // 2.
        int sceneFloor = 0;

        if (level >= 18 && level < 25)
        {
            sceneFloor = 1;
        }
        else if (level >= 25 && level < 34)
        {
            sceneFloor = 2;
        }
        else if (level >= 34 && level < 60)
        {
            sceneFloor = 3;
        }
        else if (level >= 60)
        {
            sceneFloor = 4;
        }

        return sceneFloor;
    }

    public void SaveGame()
    {
        currentSceneIndex = GetSceneIndex();

        // The format is scene_level_exp_happy_hungry_energy, with floats truncated, e.g.
        // "1_20_45_60_55_70"; fractional progress is lost on reload.
        string saveString = currentSceneIndex + "_" + level + "_" + (int)exp + "_" + (int)happy + "_" + (int)hungry + "_" + (int)energy;
        PlayerPrefs.SetString(saveName, saveString);
    }

    void LoadGame()
    {
        // An empty string means there is no save, and the inspector defaults are kept.
        string loadString = PlayerPrefs.GetString(saveName, string.Empty);

        if (!string.IsNullOrEmpty(loadString))
        {
            // Expects the six fields SaveGame writes, in the same order.
            string[] fields = loadString.Split('_');
            currentSceneIndex = int.Parse(fields[0]);
            level = int.Parse(fields[1]);
            exp = int.Parse(fields[2]);
            happy = int.Parse(fields[3]);
            hungry = int.Parse(fields[4]);
            energy = int.Parse(fields[5]);
        }

        LoadScene();
    }

    void OnApplicationPause()
    {
        
    }

    void OnApplicationQuit()
    {
        // Saving happens only here and on level-up.
        SaveGame();
    }

    public void UseTrainigAction()
    {
        UseActionByIndex(0);
    }

    public void UseSleepAction()
    {
        UseActionByIndex(1);
    }

    public void UsePlayAction()
    {
        UseActionByIndex(2);
    }

    public void UseStudyAction()
    {
        UseActionByIndex(3);
    }

    public void UseWorkAction()
    {
        UseActionByIndex(4);
    }

    public void UseEatAction()
    {
        UseActionByIndex(5);
    }

    void UseActionByIndex(int index)
    {
        // Actions without exp always apply their changes. Actions that grant exp apply nothing
        // unless all three values meet the threshold. The additions are not clamped until the next
        // ParametersUpdate.
        if (playerActions[index].expValue == 0)
        {
            happy += playerActions[index].happyValue;
            hungry += playerActions[index].hungryValue;
            energy += playerActions[index].energyValue;
        }
        else
        {
            if (happy >= currentParametersWorkValue && hungry >= currentParametersWorkValue && energy >= currentParametersWorkValue)
            {
                exp += playerActions[index].expValue;
                happy += playerActions[index].happyValue;
                hungry += playerActions[index].hungryValue;
                energy += playerActions[index].energyValue;
            }
        }
       
    }

    // RESET

    public void ResetGame()
    {
        // Removes only the save key; the values in memory stay until the next load.
        PlayerPrefs.DeleteKey(saveName);
    }
}

/// <summary>
/// Deltas set per action in the inspector; a non-zero expValue makes the action subject to the
/// threshold check.
/// </summary>
[System.Serializable]
public class PlayerAction
{
    public int expValue = 0;
    public int happyValue = 1;
    public int hungryValue = 1;
    public int energyValue = 1;
}
