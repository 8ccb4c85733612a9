/*
 * Hides this object's parent when clicked and resumes the game.
 */
using UnityEngine;

public class CloseParent : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}

	void OnClick(){
		transform.parent.gameObject.SetActive (false);
		Game.ResumeGame ();
	}
}
