// A plain stand-in for the iTween plug-in: RotateTo turns the z angle only, linearly, frame by frame.
using System.Collections;
using UnityEngine;

public class iTween {
	// After "delay" seconds, turns localEulerAngles.z from where it is to "z" over "time" seconds; a missing key is 0.
	public static void RotateTo(GameObject target, Hashtable args) {
		target.GetComponent<MonoBehaviour>().StartCoroutine(Rotate(target.transform, Get(args, "z"), Get(args, "delay"), Get(args, "time")));
	}

	static float Get(Hashtable args, string key) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0;

	static IEnumerator Rotate(Transform transform, float z, float delay, float time) {
		if (delay > 0) {
			yield return new WaitForSeconds(delay);
		}
		float from = transform.localEulerAngles.z, start = Time.time, part = 0;
		while (part < 1) {
			// The small margin keeps float sums of frame times from adding a frame.
			float elapsed = Time.time - start;
			part = elapsed + 0.0001F >= time ? 1 : elapsed / time;
			transform.localEulerAngles.z = from + (z - from) * part;
			yield return null;
		}
	}
}
