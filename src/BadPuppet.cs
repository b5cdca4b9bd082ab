/*
 * Drives the enemy puppet: it patrols sideways, flipping direction on a random timer, strikes the
 * Child whenever their x positions are within 5 units, and reacts to hits from the player's
 * GoodHand. Start holds it still for one second before patrolling. Attack and Attacked both halt
 * it for a second, then let GoodHand.canMove decide whether it resumes, so a round paused by
 * GoodHand.Pause keeps it frozen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BadPuppet : MonoBehaviour {
	public float speed;
	public Transform player;
	public Transform childTransform;
	public Child child;
	public Texture mainTexture;
	public Texture damageTexture;
	private Renderer mainRenderer;
	public float timeToChangeDirection = 4;
	public bool isMoving;
	public bool isAttacking;
	public AudioClip hittingSFX;
	public AudioClip hittedSFX;

	public BadPuppet() {
	}

	 public virtual IEnumerator Start() {
		mainRenderer = GetComponentInChildren<Renderer>();
		isMoving = false;
		// Overrides any inspector value; the sign of speed is the patrol direction.
		speed = 25;
		
		yield return new WaitForSeconds(1);
		mainRenderer.material.mainTexture = mainTexture;
		isMoving = true;
	}

	 public virtual void Update() {
		timeToChangeDirection -= Time.deltaTime;

		if (timeToChangeDirection >= 0) {
		} else {
			speed *= -1;
			// The integer overload excludes its upper bound, so the next leg lasts a whole 0 to 7
			// seconds; 0 makes it flip again on the next frame.
			timeToChangeDirection = Random.Range( 0, 8);
		}
		if (childTransform != null) {
			if (Mathf.Abs(childTransform.position.x - transform.position.x) < 5) {
				// Started on every frame while in range, but only a call made while isMoving is
				// true strikes; the rest do nothing because isMoving stays false until the
				// one-second wait ends.
				StartCoroutine(Attack());
			}
		} else {
		}
		if (speed > 0) {
			Quaternion rotation = transform.rotation;
			rotation.y = 0;
			transform.rotation = rotation;
		} else {
		}
		if (speed < 0) {
			Quaternion rotation = transform.rotation;
			rotation.y = 1;
			transform.rotation = rotation;
		} else {
		}
		if (isMoving) {
			// Negated, so a positive speed moves along local negative x.
			transform.Translate(-speed * Time.deltaTime, 0, 0);
		}
	}

	 public virtual IEnumerator Attack()
	{
		if (isMoving) {
			isAttacking = true;
		}
		if (isAttacking == true) {
			isAttacking = false;
			isMoving = false;
			// An attack delays the next direction change by the second the puppet stands still.
			timeToChangeDirection += 1;
			if (speed < 0) {
				iTween.RotateTo( gameObject, new Boo.Lang.Hash(){{"z",90},{"time",0.4F}} );
			}
			else {
			}
			if (speed > 0) {
				iTween.RotateTo( gameObject, new Boo.Lang.Hash(){{"z",90},{"time",0.4F}} );
			}
			else {
			}
			iTween.RotateTo( gameObject, new Boo.Lang.Hash(){{"z",0},{"delay",0.4F},{"time",0.4F}} );
			audio.PlayOneShot(hittingSFX);
			StartCoroutine(child.Attacked());
			yield return new WaitForSeconds(1);
			// Stays still if the round has ended meanwhile.
			isMoving = player.gameObject.GetComponent<GoodHand>().canMove;
		}
	}

	 public virtual IEnumerator Attacked() {
		if (isAttacking) {
			yield break;
		}
		// The player's hit lands only within 10 units on x, and afterwards the puppet turns
		// around.
		if (Mathf.Abs(transform.position.x - player.position.x) < 10) {
			audio.PlayOneShot(hittedSFX);
			mainRenderer.material.mainTexture = damageTexture;
			isMoving = false;
			timeToChangeDirection += 1;
			yield return new WaitForSeconds(1);

			isMoving = player.gameObject.GetComponent<GoodHand>().canMove;
			mainRenderer.material.mainTexture = mainTexture;
			speed *= -1;
		} else {
		}
	}

	public virtual void Main() {
	}
}
