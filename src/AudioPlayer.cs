/*
 * Plays audio clips loaded from the Resources "Sounds" folder through a static instance set in
 * Awake. Each one-shot clip gets a temporary child object that is destroyed after the clip's
 * length. A looped clip plays on the shared loop source when no postfix is given, or otherwise on
 * a child object stored under that postfix. A delayed loop request is counted down in Update and
 * then started on the shared source, and stopping the shared loop also cancels any pending delay.
 * A clip only plays if its name is in the loaded dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class AudioPlayer : MonoBehaviour {

	public static AudioPlayer Instance;
	
	public	AudioSource	oneShotSoundsSource;
	public	AudioSource loopSoundSource;

	public	AudioSource[]	sources;

	private	bool			isSoundMuted	= false;
	/// <summary>
	/// Keyed by clip name; two loaded clips with the same name make Add throw in GetAllSounds.
	/// </summary>
	private	Dictionary<string, AudioClip> 	sounds	= new Dictionary<string, AudioClip> ();
	/// <summary>
	/// Keyed by postfix; CreateLoopObject uses Add, so starting a loop with a postfix already
	/// present throws until StopLoopSound removes it.
	/// </summary>
	private SortedList<string, GameObject> 	loopObjectsList		= new SortedList<string, GameObject>();

	private float				delayedLoopPlay	= 0;
	private float				delayedPlay		= 0;
	private AudioClip			delayedLoopClip;
	private AudioClip			delayedClip;
	private bool				canStop			= false;

	void Awake(){
		Instance		= this;
		GetAllSounds ();
	}

	void Start(){

	}

	void Update(){
		// canStop gates the countdown so StopDelayedSound can cancel it; when it expires the clip
		// is replayed with no delay and no postfix, so it goes to the shared source.
		if (delayedLoopPlay > 0 && canStop) {
			delayedLoopPlay -= Time.deltaTime;
			if (delayedLoopPlay <= 0) {
				delayedLoopPlay = 0;

				PlayLoopSound(delayedLoopClip);
			}
		}
	}

	private void GetAllSounds(){
		Object[] resources = Resources.LoadAll( "Sounds" );
		if( resources.Length > 0 ) {
			foreach( Object obj in resources ) {
				// The cast assumes every asset under Sounds is an AudioClip.
				AudioClip aClip = (AudioClip)obj;
				sounds.Add( aClip.name, aClip );
			}
		}
		else {
			Debug.LogWarning( "Can't find sounds in dir _assets/Resources/Sounds_!" );
		}
	}
	
	public void PlaySound(AudioClip clip){
		if (clip){
			if (sounds.ContainsKey(clip.name)){
				CreateOneShotObject (clip, clip.name);
			} else {
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		} else {
			Debug.LogWarning("Audioclip not attached to script");
		}
	}

	private void CreateOneShotObject(AudioClip clip, string postfix){
		GameObject objSound = new GameObject ();
		objSound.transform.parent 	= transform;
		AudioSource source 			= objSound.AddComponent<AudioSource>();
		objSound.name 				= "OneShotObject_" + postfix;

		source.PlayOneShot(clip);
		Destroy(objSound, clip.length);
	}

	public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = ""){
		if (clip){
			if (sounds.ContainsKey(clip.name)){
				if (delay == 0){
					if (postfix == string.Empty) {
						// While the shared source is already playing, the new clip is ignored
						// rather than swapped in.
						if (!loopSoundSource.isPlaying) {
							loopSoundSource.clip = sounds [clip.name];
							loopSoundSource.loop = true;
							loopSoundSource.Play ();
						}
					} else {
						CreateLoopObject(clip, postfix);
					}
				} else {
					// A new delayed request overwrites any pending one; a delay of 2 counts down
					// over about 2 seconds of frames.
					delayedLoopPlay = delay;
					delayedLoopClip = clip;
					canStop			= true;
				}
			} else {
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		} else {
			Debug.LogWarning("Audioclip not attached to script");
		}
	}

	private void CreateLoopObject(AudioClip clip, string postfix){
		GameObject objSound 		= new GameObject ();
		objSound.transform.parent 	= transform;
		AudioSource source 			= objSound.AddComponent<AudioSource>();
		objSound.name 				= "LoopSoundObject_" + postfix;

		source.clip			= sounds [clip.name];
		source.loop			= true;
		source.Play ();
		loopObjectsList.Add(postfix, objSound);
	}

	public void StopLoopSound(string postfix = ""){
		if (postfix == string.Empty) {
			loopSoundSource.Stop ();
			loopSoundSource.loop = false;
			loopSoundSource.clip = null;
			StopDelayedSound ();
		} else {
			if (loopObjectsList.ContainsKey (postfix)) {
				Destroy (loopObjectsList [postfix].gameObject);
				loopObjectsList.Remove (postfix);
			}
		}
	}
	
	void	StopDelayedSound(){
		if (canStop) {
			canStop = false;
			delayedLoopPlay = 0;
			delayedLoopClip = null;
		}
	}

	public	void	MuteSounds(bool flag){
		// Only the sources assigned in the array are muted, not the one-shot or loop child
		// objects.
		foreach(AudioSource source in sources){
			source.mute = flag;
		}
	}

	public void SetLoopPitch(float value) {
		loopSoundSource.pitch = value;
	}

	public void SetLoopVolume(float value) {
		loopSoundSource.volume = value;

		// Only loop objects that already exist get the new volume; ones created later keep the
		// default.
		if(loopObjectsList.Count > 0) {
			foreach(GameObject obj in loopObjectsList.Values) {
				obj.GetComponent<AudioSource>().volume = value;
			}
		}
	}
}
