/*
 * Start-screen button that tints its GUITexture red on hover and grey otherwise; a click loads
 * scene index 1.
 */
using UnityEngine;
[System.Serializable]
public class startScreen : MonoBehaviour {
	 public virtual void OnMouseEnter() {
		guiTexture.color = Color.red;
	}

	 public virtual void OnMouseExit() {
		guiTexture.color = Color.grey;
	}

	 public virtual void OnMouseUpAsButton() {
		Application.LoadLevel(1);
	}

	public virtual void Main() {
	}
}
