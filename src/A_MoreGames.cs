using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cross-promotion button; ChangeTitle with smoothChange fades the old title out and shows the new
/// text after appearInTime seconds.
/// </summary>
public class A_MoreGames : MonoBehaviour {
	public string 		link;
	public Text 		btnTitle;
	public bool 		smoothChange;
	public Text 		tips;
	private string 		pendingTitle;
	public float		appearInTime = 1f;

	public void 		ChangeTitle		(string txt) {
		// Setting the same title again, or the one still fading in, is ignored, so repeated
		// refreshes do not restart the fade.
		if (btnTitle.text != txt && pendingTitle != txt) {
			pendingTitle = txt;
			if (!smoothChange) {
				btnTitle.text = pendingTitle;
			} else {
				DisappearTitle ();
				Invoke ("AppearTitle", appearInTime);
			}
		}
	}

	public void 		DisappearTitle	() {
		btnTitle.GetComponent<A_Desintegration2dObj> ().DefaultDisappear ();
	}

	public void 		AppearTitle		() {
		btnTitle.text = pendingTitle;
		btnTitle.GetComponent<A_Desintegration2dObj> ().DefaultAppear ();
	}

	public void 		MoreGames				() {
		// Marks the promoted bundle as visited, so the remote controller skips it on its next
		// pass.
		PlayerPrefs.SetInt (A_RemoteSettingsController.currentBundle, 1);
		Application.OpenURL (link);
	}
}
