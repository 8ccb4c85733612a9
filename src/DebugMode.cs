/*
 * Debug shortcuts that, when enabled, write a save string for one of five preset entries and load
 * the "game" scene; when disabled, the object destroys itself on start.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour {

	public bool		enable	= false;

	private int[] levels	= new int[]{0, 18, 25, 34, 60};

	private string	saveName		= "GameData";
	// Use this for initialization
	void Start () {
		if (!enable) {
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Scenes
	public	void	OpenScene1(){
		LoadGame(0);
	}

	public	void	OpenScene2(){
		LoadGame(1);
	}

	public	void	OpenScene3(){
		LoadGame(2);
	}

	public	void	OpenScene4(){
		LoadGame(3);
	}

	public	void	OpenScene5(){
		LoadGame(4);
	}

	// Utils
	void	LoadGame(int sceneIndex){
		// Builds sceneIndex_level_0_100_100_100; index 2 gives "2_25_0_100_100_100".
		string	saveString	= sceneIndex + "_" + levels [sceneIndex] + "_" + 0 + "_" + 100 + "_" + 100 + "_" + 100;

		PlayerPrefs.SetString (saveName, saveString);

		Application.LoadLevel ("game");
	}
}
