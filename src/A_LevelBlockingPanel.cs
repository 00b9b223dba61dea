/*
 * Removes a lock panel once the player's level reaches requaredLevel; otherwise it shows the
 * required level.
 */
using UnityEngine;
using UnityEngine.UI;

public class A_LevelBlockingPanel : MonoBehaviour {
	public int requaredLevel;
	public Text txt;
	void OnEnable	() {
		if (requaredLevel <= A_Experience.playerLevel) {
			Destroy (this.gameObject);
		}
	}
	void Start		() {
		txt.text = "required level " + requaredLevel.ToString ();
	}
}
