/*
 * Moves the house camera to the current floor's pointer with a position tween and drives
 * ProgressFloor fades and stair sliders. UpdateStairs, called on start and from Game.Close, tweens
 * to the current floor and advances its stair. UpdateAge, called after a congrats, first fades the
 * previous floor, then fades in the new one. Drag colliders stay disabled while a move runs.
 */
using System.Collections;
using UnityEngine;

public enum UpdateProgressType
{
    NewAge,
    UpdateCurrent
}

public class Progress : MonoBehaviour
{
    public static Progress Instance;

    [Header("References:")]
    public Transform houseCamera;
    public Transform[] cameraPointers;
    public Collider[] dragColliders;
    public TweenPosition cameraTween;
    public ProgressFloor[] floors;

    private Game gs;
    bool isAnimationPlay;
    bool firstRun = true;


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        gs = Game.Instance;
        UpdateStairs();
    }

	void Update() 
    {
        UpdateTweenValues();
	}

    void UpdateTweenValues()
    {
        // Refreshed every frame so each move starts from wherever the camera is now.
        cameraTween.from = houseCamera.transform.localPosition;
    }

    public void UpdateStairs()
    {
        StartCoroutine(MoveCameraToPointer(cameraPointers[gs.currentSceneIndex], UpdateProgressType.UpdateCurrent));
    }

    public void UpdateAge()
    {
        StartCoroutine(MoveCameraToPointer(cameraPointers[gs.currentSceneIndex], UpdateProgressType.NewAge));
    }
    
    IEnumerator MoveCameraToPointer(Transform pointer, UpdateProgressType updateType = UpdateProgressType.UpdateCurrent)
    {
        // WaitForSeconds uses scaled time, so the waits below would never finish if a congrats or
        // settings left timeScale at 0.
        Game.ResumeGame();
        isAnimationPlay = true;
        ToggleDragColliders(false);

        //quit prev floor
        if (updateType == UpdateProgressType.NewAge)
        {
            // For scene 0 the index is -1, and the wait is zero seconds.
            yield return StartCoroutine(FadeInPrevFloor(gs.currentSceneIndex - 1));
        }
        // goto current floor
        cameraTween.to = pointer.localPosition;
        cameraTween.PlayForward();
        // Waits for the tween's duration, then disables and rewinds it so the next PlayForward
        // starts fresh with new from and to values.
        yield return new WaitForSeconds(cameraTween.duration);
        cameraTween.enabled = false;
        cameraTween.ResetToBeginning();
        // set current floor
        if (updateType == UpdateProgressType.NewAge)
        {
            yield return StartCoroutine(FadeOutNextFloor(gs.currentSceneIndex));
        }
        else
        {
            // The first UpdateCurrent move, started from Start, also runs the same floor fade a
            // NewAge move does.
            if (firstRun)
            {
                firstRun = false;
                yield return StartCoroutine(FadeOutNextFloor(gs.currentSceneIndex));
            }

            floors[gs.currentSceneIndex].UpdateStair();
        }

        ToggleDragColliders(true);
        isAnimationPlay = false;
    }

    IEnumerator FadeInPrevFloor(int index)
    {
        float time = 0;

        if (index >= 0)
        {
            time = floors[index].animationTime;
            floors[index].FloorFadeIn();
        }
            
        yield return new WaitForSeconds(time);
    }

    IEnumerator FadeOutNextFloor(int index)
    {
        floors[index].FloorFadeOut();
        yield return new WaitForSeconds(floors[index].animationTime);
        
            // The flag is false right after a scene change, so a NewAge move leaves the new
            // floor's stair alone.
            if (gs.needToUpdateStairs)
            {
                floors[gs.currentSceneIndex].UpdateStair();
            }
    }

    void ToggleDragColliders(bool flag)
    {
        foreach (var item in dragColliders)
        {
            item.enabled = flag;
        }
    }

    public void StopCoroutines()
    {
        // Stops the camera move and the floor fades it started.
        StopAllCoroutines();
    }
}
