/*
 * Drives one floor's visuals. Once UpdateStair is called, its stair slider moves each frame toward
 * the share of the floor's level range reached so far. Three alpha tweens fade the floor overlay,
 * the character and the slider thumb. Progress calls UpdateStair and both fade methods and waits
 * animationTime for a fade.
 */
using UnityEngine;

public class ProgressFloor : MonoBehaviour 
{
    [Header("References:")]
    public UISlider stairSlider;
    public TweenAlpha floorFaderTween;
    public TweenAlpha characterTween;
    public TweenAlpha sliderThumbTween;

    [Header("Parameters:")]
    public Vector2 floorLevels = new Vector2(0, 17);
    public float sliderSpeed = 2f;
    public float animationTime = 1f;

    private float totalLevelsCnt;
    private bool playAnimation;
    private Game gs;

    void Start()
    {
        gs = Game.Instance;
        // The default range (0, 17) gives 17.
        totalLevelsCnt = floorLevels.y - floorLevels.x;
        // Overwrites the inspector value with the longer of the fader and character tween
        // durations.
        animationTime = floorFaderTween.duration > characterTween.duration ? floorFaderTween.duration : characterTween.duration;
    }

    void Update()
    {
        UpdateAnimation();
    }

    public void UpdateStair()
    {
        playAnimation = true;
    }

    public void StopUpdateStair()
    {
        playAnimation = false;
    }

    void UpdateAnimation()
    {
        if (playAnimation)
        {
            // The target is (level − x) / count: level 9 on (0, 17) gives about 0.53. At
            // sliderSpeed 2, reaching it from 0 takes about 0.27 seconds.
            stairSlider.value = Mathf.MoveTowards(stairSlider.value, ((gs.level - floorLevels.x) / totalLevelsCnt), sliderSpeed * Time.deltaTime);
        }
    }

    public void FloorFadeIn()
    {
        ToggleTweenValues(PlayDirection.Forward);
    }

    public void FloorFadeOut()
    {
        ToggleTweenValues(PlayDirection.Reverse);
    }

    /// <summary>
    /// Forward raises the overlay to 0.5 and hides the character and thumb; Reverse undoes this.
    /// Rewinding before enabling restarts each tween from its new from value.
    /// </summary>
    void ToggleTweenValues(PlayDirection direction)
    {
        if (direction == PlayDirection.Forward)
        {
            floorFaderTween.from = 0;
            floorFaderTween.to = 0.5f;
            characterTween.from = 1;
            characterTween.to = 0;
            sliderThumbTween.from = 1;
            sliderThumbTween.to = 0;
        }
        else if (direction == PlayDirection.Reverse)
        {
            floorFaderTween.from = 0.5f;
            floorFaderTween.to = 0;
            characterTween.from = 0;
            characterTween.to = 1;
            sliderThumbTween.from = 0;
            sliderThumbTween.to = 1;
        }
       
        floorFaderTween.ResetToBeginning();
        characterTween.ResetToBeginning();
        sliderThumbTween.ResetToBeginning();
        floorFaderTween.enabled = true;
        characterTween.enabled = true;
        sliderThumbTween.enabled = true;
    }
}
