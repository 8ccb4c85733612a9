/*
 * Replays a position tween forward at random intervals between closeDelay.x and closeDelay.y
 * seconds, drawing a new delay each time it fires.
 */
using UnityEngine;

public class EyesController : MonoBehaviour {

	public TweenPosition tweenScript;

	public Vector2 closeDelay = new Vector2(0.5f, 5f);

	private float closeTimer;

	// Use this for initialization
	void Start () {
		// Replaces any tween assigned in the inspector.
		tweenScript = GetComponent<TweenPosition>();
		closeTimer = GetRandomDelay();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCloseTimer();
	}

	void UpdateCloseTimer() {
		closeTimer -= Time.deltaTime;

		if(closeTimer <= 0) {
			closeTimer = GetRandomDelay();
			tweenScript.PlayForward();
		}
	}

	private float GetRandomDelay() {
		return Random.Range(closeDelay.x, closeDelay.y);
	}
}
