/*
 * Runs the player's hand and the round: input moves and faces the hand, and Fire1 plays a
 * three-frame swing that ends by asking BadPuppet to take a hit. The static counters are raised by
 * Limiter (pontos) and Child (badThings), and OnGUI turns them into balance, which Update checks
 * each frame. A balance above 4 or below -4 pauses the puppet, the child and the hand until PLAY
 * AGAIN resets everything.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class GoodHand : MonoBehaviour {
	[System.NonSerialized]
	public static int pontos;
	[System.NonSerialized]
	public static int badThings;
	[System.NonSerialized]
	public static int balance;
	public float speed;
	public BadPuppet badPuppet;
	public Child child;
	public Texture mainFrame;
	public Texture betweenFrame;
	public Texture endFrame;
	public GUISkin guiSkin;
	public bool canMove = true;
	public int xGUI;
	public int yGUI;

	 public virtual void Update() {
		// The axis value runs from -1 to 1 and is scaled below to at most 50 units a second.
		speed = Input.GetAxis("Horizontal");
		if (Input.GetButtonDown("Fire1")) {
			StartCoroutine(Attack());
		}

		if (speed > 0) {
			Vector3 angles = transform.localEulerAngles;
			angles.y = 0;
			transform.localEulerAngles = angles;
		} else {
		}
		if (speed < 0) {
			Vector3 angles = transform.localEulerAngles;
			angles.y = 180;
			transform.localEulerAngles = angles;
		} else {
		}
		if (canMove) {
			transform.Translate(speed * Time.deltaTime * 50, 0, 0);
		} else {
		}
		// Checked every frame, so Victory or Defeat repeats until Continue zeroes the counters;
		// for example, 7 saved minus 2 bad gives 5, a victory.
		if (balance > 4) {
			Victory();
		} else {
		}
		if (balance < -4) {
			Defeat();
		} else {
		}
	}

	 public virtual IEnumerator Attack()
{
		renderer.material.mainTexture = betweenFrame;
		yield return new WaitForSeconds(0.1F);
		renderer.material.mainTexture = endFrame;
		yield return new WaitForSeconds(0.1F);
		renderer.material.mainTexture = betweenFrame;
		yield return new WaitForSeconds(0.1F);
		renderer.material.mainTexture = mainFrame;
		StartCoroutine(badPuppet.Attacked());
	}

	 public virtual void OnGUI() {
		// Balance is recomputed only here, so Update sees the value from the last GUI pass.
		balance = pontos - badThings;
		GUI.skin = guiSkin;
		if (!canMove) {
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			// Integer division centres a quarter-screen box on the point set by Pause; at
			// 1920x1080 the box is 480x270, with its left edge at 960-240=720.
			GUI.Box(new Rect( xGUI - Screen.width / 4 / 2, yGUI - Screen.height / 4 / 2, Screen.width / 4, Screen.height / 4), string.Empty);
			GUILayout.BeginArea(new Rect( xGUI - Screen.width / 4 / 2, yGUI - Screen.height / 4 / 2, Screen.width / 4, Screen.height / 4 + yGUI / 4));
		} else {
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Box(new Rect( xGUI, yGUI, Screen.width / 5, Screen.height / 4 + yGUI / 2), string.Empty);
			GUILayout.BeginArea(new Rect( xGUI, yGUI, Screen.width / 5, Screen.height / 4));
		}
		GUILayout.Box("GameStatus");
		GUILayout.Label("Bad Actions: " + badThings);
		GUILayout.Label("Saved Childs: " + pontos);
		GUILayout.Label("Balance: " + balance);
		if (balance >= 0) {
			GUILayout.Label("Going to HEAVEN\n");
		} else {
			GUILayout.Label("Going to HELL\n");
		}
		if (!canMove) {
			if (GUILayout.Button("PLAY AGAIN")) {
				Continue();
			}
		} else {
		}
		GUILayout.EndArea();
	}

	 public virtual void Victory() {
		Pause();
	}

	 public virtual void Defeat() {
		Pause();
	}

	 public virtual void Pause() {
		canMove = false;
		badPuppet.isMoving = false;
		child.isMoving = false;
		xGUI = Screen.width / 2;
		yGUI = Screen.height / 2;
	}

	 public virtual void Continue() {
		// Balance is zeroed too, so Update cannot pause again before OnGUI recomputes it.
		Reset();
		xGUI = 0;
		yGUI = 0;
		canMove = true;
		badPuppet.isMoving = true;
		child.isMoving = true;
	}

	 public virtual void Reset() {
		pontos = 0;
		badThings = 0;
		balance = 0;
	}

	public virtual void Main() {
	}
}
