/*
 * Moves the child sideways and, when the puppet strikes it, plays a splat, swaps in a new random
 * look, respawns it at x -20 or 20, and counts one bad action in GoodHand.badThings, which lowers
 * the shared balance.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Child : MonoBehaviour {
	public float speed;
	public Texture child1;
	public Texture child2;
	public Texture child3;
	public Texture child4;
	public Texture child4_2;
	public AudioClip kikoCrying;
	public float randomTexture;
	public ParticleSystem splatParticle;
	public Texture[] particleMaterials;
	public bool isMoving = true;

	public virtual void Start() {
		speed = 15;
	}

	public virtual void Update() {
		if (isMoving) {
			transform.Translate(-speed * Time.deltaTime, 0, 0);
		}
	}

	public virtual IEnumerator Attacked() {
		// Random.Range with ints excludes the upper bound, so every index from 0 to Length-1 can
		// be chosen.
		splatParticle.renderer.material.mainTexture = particleMaterials[Random.Range( 0, particleMaterials.Length)];
		splatParticle.Play();
		if (renderer.material.mainTexture == child4) {
			renderer.material.mainTexture = child4_2;
			audio.PlayOneShot(kikoCrying);
			// The crying face shows for 0.4 seconds in total before the new look is chosen.
			yield return new WaitForSeconds(0.2F);
		} else {
		}
		yield return new WaitForSeconds(0.2F);
		// The weights are 30% each for child1 to child3 and 10% for child4; for example, 0.75
		// picks child3.
		randomTexture = Random.value;
		if (randomTexture < 0.3F) {
			renderer.material.mainTexture = child1;
		} else {
			if (randomTexture < 0.6F) {
				renderer.material.mainTexture = child2;
			} else {
				if (randomTexture < 0.9F) {
					renderer.material.mainTexture = child3;
				} else {
					renderer.material.mainTexture = child4;
				}
			}
		}
		// Random.Range(-1, 1) returns -1 or 0, so each side, and the speed flip below, has a half
		// chance.
		if (Random.Range( -1, 1) < 0) {
			{
				int targetX = -20;
				Vector3 currentPosition = transform.position;
				Vector3 newPosition = currentPosition;
				float newX = targetX;
				newPosition.x = newX;
				Vector3 finalPosition = newPosition;
				transform.position = finalPosition;
			}
		} else {
			{
				int targetX = 20;
				Vector3 currentPosition = transform.position;
				Vector3 newPosition = currentPosition;
				float newX = targetX;
				newPosition.x = newX;
				Vector3 finalPosition = newPosition;
				transform.position = finalPosition;
			}
		}
		if (Random.Range( -1, 1) < 0) {
			speed = speed * -1;
		} else {
		}
		GoodHand.badThings += 1;
	}

	public virtual void Main() {
	}
}
