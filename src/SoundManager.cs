/*
 * Builds a key-to-clip map from two parallel inspector arrays in Awake. It plays one-shot sounds
 * or swaps the looping track through AudioPlayer, and Game calls it through its sounds field.
 */
using System.Collections.Generic;
using UnityEngine;

public enum SoundKey
{
    LvlUp,
    Congrat,
    Click,
    MenuLoop,
    Room1Loop,
    Room2Loop,
    Room3Loop,
    Room4Loop,
    Room5Loop
}

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    
    public AudioClip[] clips;
    public SoundKey[] clipsKey;
    public AudioPlayer aPlayer;

    SortedList<SoundKey, AudioClip> soundList = new SortedList<SoundKey, AudioClip>();

    void Awake()
    {
        Instance = this;
        Init();
    }
    

	void Start () 
    {
	
	}

    void Update() 
    {
	
	}

    void Init()
    {
        // clips[i] pairs with clipsKey[i]. clipsKey needs at least as many entries as clips, and a
        // repeated key makes SortedList.Add throw.
        int index = 0;

        foreach (var item in clips)
        {
            soundList.Add(clipsKey[index], item);
            index++;
        }
    }

    public void PlaySound(SoundKey sound)
    {
        // The SortedList indexer throws KeyNotFoundException for a key that has no clip.
        aPlayer.PlaySound(soundList[sound]);
    }

    public void PlayLoop(SoundKey sound)
    {
       // The current loop is stopped before the new one starts.
       aPlayer.StopLoopSound(string.Empty);
       aPlayer.PlayLoopSound(soundList[sound], 0, string.Empty);
    }
}
