/*
 * Copies Game.Instance's level, exp and three values into labels every frame and fills the exp bar
 * as exp divided by 100. Settings open with time paused and close with it resumed. The toggles
 * swap the settings panel with the reset question or the help panel.
 */
using UnityEngine;

public class GameUI : MonoBehaviour 
{
    public static GameUI Instance;

    [Header("References:")]
    public UILabel levelLabel;
    public UILabel expLabel;
    public UILabel happyLabel;
    public UILabel hungryLabel;
    public UILabel energyLabel;
    public UI2DSprite expIndicator;
    public GameObject settingsContainer;
    public GameObject settings;
    public GameObject resetQuestion;
    public GameObject help;

    private Game gs;

    void Awake()
    {
        Instance = this;
    }

	void Start () 
    {
        // Read in Start, after Game's Awake has set Instance.
        gs = Game.Instance;
	}

    void Update()
    {
        UpdateLabels();
        UpdateExpIndicator();
    }

    void UpdateLabels()
    {
        levelLabel.text = gs.level + "";
        // Values are truncated toward zero, matching the integers SaveGame stores.
        expLabel.text = ((int)gs.exp) + "";
        happyLabel.text = ((int)gs.happy) + "";
        hungryLabel.text = ((int)gs.hungry) + "";
        energyLabel.text = ((int)gs.energy) + "";
    }

    void UpdateExpIndicator()
    {
        // Exp runs from 0 to 100 before it resets, so 45 exp gives a fill of 0.45.
        expIndicator.fillAmount = gs.exp / 100;
    }

    // SETTINGS

    public void ShowSettings()
    {
        Game.PauseGame();
        settingsContainer.SetActive(true);
    }

    public void CloseSettings()
    {
        Game.ResumeGame();
        settingsContainer.SetActive(false);
    }

    public void ToggleResetQuestion()
    {
        // Flipping both keeps exactly one visible, provided they start in opposite states;
        // ToggleHelp works the same way.
        settings.SetActive(!settings.activeSelf);
        resetQuestion.SetActive(!resetQuestion.activeSelf);
    }

    public void ToggleHelp()
    {
        settings.SetActive(!settings.activeSelf);
        help.SetActive(!help.activeSelf);
    }
}
