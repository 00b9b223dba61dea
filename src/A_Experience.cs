using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level and progress are static, so IncreaseXp works without an instance; both are saved to
/// PlayerPrefs on every physics step.
/// </summary>
public class A_Experience : MonoBehaviour {
	public static int 			playerLevel = 1;
	public static float 		increaseSpeed = 1f;

	public _2dxFX_EnergyBar	experienceBar;
	public Text				levelCount;

	public static float 		progressBar;

	public 	void 				Start				() {
		playerLevel = PlayerPrefs.GetInt ("Level", 1);
		progressBar = PlayerPrefs.GetFloat ("Bar");
		UpdateBarStats ();
	}

	public 	void 				FixedUpdate			() {
		UpdateBarStats ();
	}

	public 	void 				UpdateBarStats		() {
		levelCount.text = playerLevel.ToString ();
		experienceBar.BarProgress = progressBar;
		PlayerPrefs.SetInt ("Level", playerLevel);
		PlayerPrefs.SetFloat ("Bar", progressBar);
	}

	public static void 			IncreaseXp			(int exp) {
		// 100 XP fills the bar; reaching 1 resets it to 0 and drops the excess, for example 0.9
		// plus 30 XP gives level+1 with 0 progress.
		progressBar += exp / 100f;
		if (progressBar >= 1f) {
			progressBar = 0f;
			playerLevel++;
		}
	}
	public 	void 				IncreaseXpCheat		() {
		playerLevel += 100;
	}
}
