/*
 * Switches between the selection container and the game container, and cycles the visible item
 * with wraparound. It hands control to Game.Open and Game.Close. Awake computes maxIndex and shows
 * item 0, and Start opens the selection screen.
 */
using UnityEngine;

public class Select : MonoBehaviour 
{
    public static Select Instance;

    [Header("References:")]
    public GameObject selectContainer;
    public GameObject gameContainer;
    public GameObject[] items;

    private int levelIndex = 0;
    private int maxIndex;
    private int prevIndex;

    void Awake()
    {
        Instance = this;
        // Items need at least one entry; maxIndex is the last valid index.
        maxIndex = items.Length - 1;
        items[0].SetActive(true);
    }

	void Start () 
    {
        ShowSelect();
    }

    void Update()
    {

    }

    public void SwitchLeft()
    {
        prevIndex = levelIndex;

        // Wraps around: left from 0 goes to the last item and right from the last goes to 0, so
        // with 3 items left from 0 gives 2.
        if (levelIndex == 0)
        {
            levelIndex = maxIndex;
        }
        else
        {
            levelIndex--;
        }

        // The new item is shown before the previous one is hidden.
        items[levelIndex].SetActive(true);
        items[prevIndex].SetActive(false);
    }

    public void SwitchRight()
    {
        prevIndex = levelIndex;
        items[levelIndex].SetActive(false);

        if (levelIndex == maxIndex)
        {
            levelIndex = 0;
        }
        else
        {
            levelIndex++;
        }

        items[levelIndex].SetActive(true);
        items[prevIndex].SetActive(false);
    }

    public void ShowSelect()
    {
        selectContainer.SetActive(true);
        gameContainer.SetActive(false);
    }

    public void CloseSelect()
    {
        selectContainer.SetActive(false);
        gameContainer.SetActive(true);
    }

    public void Load()
    {
        // Open runs before CloseSelect here, whereas Open1–Open6 call them the other way round;
        // both leave play started and the game container visible.
        Game.Instance.Open(levelIndex);
        CloseSelect();
    }

    public void Close()
    {
        // Returns to the selection screen and stops Game's per-frame updates.
        ShowSelect();
        Game.Instance.Close();
    }

    public void Open1()
    {
        CloseSelect();
        Game.Instance.Open(0);
    }

    public void Open2()
    {
        CloseSelect();
        Game.Instance.Open(1);
    }

    public void Open3()
    {
        CloseSelect();
        Game.Instance.Open(2);
    }

    public void Open4()
    {
        CloseSelect();
        Game.Instance.Open(3);
    }

    public void Open5()
    {
        CloseSelect();
        Game.Instance.Open(4);
    }

    public void Open6()
    {
        CloseSelect();
        Game.Instance.Open(5);
    }
}
