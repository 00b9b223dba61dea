/*
 * Every second while enabled, Cycle calls Refresh, which copies numbered remote keys into
 * PlayerPrefs, rebuilds remoteButtons from them, marks installed apps and promotes the first entry
 * not yet marked, or restores the defaults captured in Awake. Promoting plays CenterToLeft, swaps
 * to a sibling banner object through a delayed SwitchBanner, retitles the more-games button and
 * recolours the lightsaber. Remote flags can also hide the panel and request an ad banner once.
 * GetRemoteSettings must run first, because it sets remoteBtnsCount, which LoadRemoteSettings uses
 * to size the array.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using DeadMosquito.AndroidGoodies;

public class A_RemoteSettingsController : MonoBehaviour {
	public RectTransform gameScreen;
	public GameObject[] needToOff;
	[Serializable]
	public struct remoteButton {
		public string title;
		public string bundle;
		public float lightsaberHue;
		public string objectName;
	}

	public A_MoreGames 		mgButton;
	public LightsaberSmall 	ls;
	public GameObject 		currentObject;
	/// <summary>
	/// Key prefixes with the entry index appended: 0 title, 1 bundle, 2 hue, 3 object name, so at
	/// least four are read.
	/// </summary>
	public string[] 		remoteKeys;
	private int 			remoteBtnsCount;
	/// <summary>
	/// Read by A_MoreGames, which stores 1 under this bundle when clicked, so that entry is skipped
	/// afterwards.
	/// </summary>
	public static string 	currentBundle = "0";
	public remoteButton[] 	remoteButtons;

	private string 			mgDefaultObject;
	private string 			mgDefaultLink;
	private string 			mgDefaultTitle;
	private _2dxFX_HSV 		lsHueDefault;
	private string 			nextObjectName;
	/// <summary>
	/// Limits the banner request to once per component lifetime.
	/// </summary>
	private bool 			bannerWasShown;
	public  void 			OnEnable			() {
		StartCoroutine ("Cycle");
	}

	private IEnumerator 	Cycle				() {
		while (this.gameObject.activeSelf) {
			Refresh ();
			yield return new WaitForSeconds (1f);
		}
	}
	/// <summary>
	/// Captures the scene's defaults before any Refresh can overwrite them.
	/// </summary>
	public  void 			Awake				() {
		mgDefaultObject = currentObject.name;
		mgDefaultTitle = mgButton.btnTitle.text;
		mgDefaultLink = mgButton.link;
		lsHueDefault = new _2dxFX_HSV ();
		lsHueDefault._HueShift = ls.Blade.GetComponent<_2dxFX_HSV>()._HueShift;
	}

	public  void 			SwitchBanner		() {
		ls.StopAllCoroutines ();
		currentObject.SetActive (false);
		// nextObjectName must name a sibling of currentObject, or Find returns null and this throws.
		currentObject = currentObject.transform.parent.Find (nextObjectName).gameObject;
		currentObject.SetActive (true);
		currentObject.transform.parent.GetComponent<Animation> ().Play ("LeftToCenter");
	}
	public  void 			UseDefaults			() {
		// When the default title is already shown, the per-second refreshes only hide the tips.
		if (mgDefaultTitle != mgButton.btnTitle.text) {
			currentObject.transform.parent.GetComponent<Animation> ().Play ("CenterToLeft");
			nextObjectName = mgDefaultObject;
			Invoke ("SwitchBanner", 1.5f);
			mgButton.ChangeTitle (mgDefaultTitle);
			mgButton.link = mgDefaultLink;
			ls.ChangeLsHue (lsHueDefault._HueShift);
		}
		mgButton.tips.gameObject.SetActive (false);
	}

	public void 			Off					() {
		// Zero scale hides the panel while the object stays active, so Cycle keeps refreshing.
		this.gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
		foreach(GameObject go in needToOff) {
			go.SetActive(false);
		}
	}

	public void 			On					() {
		this.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		foreach(GameObject go in needToOff) {
			go.SetActive(true);
		}
		RemoteSettings.ForceUpdate ();
	}

	public void 			ShowBanner			() {
		Camera.main.GetComponent<GameController> ().MadController.GetComponent<MAdController> ().ShowBanner ();
	}

	public  void 			Refresh				() {
		GetRemoteSettings ();
		LoadRemoteSettings ();
		CheckInstalledApp ();
		ChooseTheCurrentRemoteSettings ();
		if (RemoteSettings.GetBool("Off", false)) {
			Off();
		}


		if (RemoteSettings.GetBool ("ShowAdmobBanner", false) && FindObjectOfType<MADProvider>().adManager != null && !bannerWasShown) {
			Invoke ("ShowBanner", 3f);
			bannerWasShown = true;
			if (RemoteSettings.GetBool ("PrepareScreenForAdmobBanner", false)) {
				// Frees the tenth of the screen on the side where the banner sits.
				if (Camera.main.GetComponent<GameController> ().MadController.GetComponent<MAdController> ().defaultBannerPosition == MAdController.AdPosition.Top) {
					gameScreen.anchorMax = new Vector2 (1f, 0.9f);
				}
				if (Camera.main.GetComponent<GameController> ().MadController.GetComponent<MAdController> ().defaultBannerPosition == MAdController.AdPosition.Bottom) {
					gameScreen.anchorMin = new Vector2 (0f, 0.1f);
				}
			}
		}
	}
	public void 			UseTheRemoteSettings(remoteButton item) {
		// The title comparison keeps the per-second refresh from replaying the switch for the
		// entry already shown.
		if (item.title != mgButton.btnTitle.text) {
			currentObject.transform.parent.GetComponent<Animation> ().Play ("CenterToLeft");
			nextObjectName = item.objectName;
			Invoke ("SwitchBanner", 1.0f);
			mgButton.tips.gameObject.SetActive (true);
			mgButton.ChangeTitle (item.title);
			mgButton.link = "https://play.google.com/store/apps/details?id=" + item.bundle;
			currentBundle = item.bundle;
			ls.ChangeLsHue (item.lightsaberHue);
		}
	}
	public  void 			CheckInstalledApp	() {
		for (int i = 0; i < remoteBtnsCount; i++) {
			if (IsAppInstalled (remoteButtons [i].bundle)) {
				PlayerPrefs.SetInt (remoteButtons [i].bundle, 1);
			}
		}
	}
	public  void 			GetRemoteSettings	() {
		// Stops at the first index whose title key is empty; titles at 0 and 1 and none at 2 leave
		// remoteBtnsCount at 2; other missing keys are stored as "0".
		for (int i = 0; 0 <= i; i++) {
			remoteBtnsCount = i;
			if (RemoteSettings.GetString (remoteKeys [0] + i, string.Empty) == string.Empty) {
				break;
			} else {
				foreach (string s in remoteKeys) {
					PlayerPrefs.SetString (s + i, RemoteSettings.GetString (s + i, "0"));
				}
			}
		}
	}
	public  void 			LoadRemoteSettings	() {
		remoteButtons = new remoteButton[remoteBtnsCount];
		for (int i = 0; i < remoteBtnsCount; i++) {
			// Reversed: with count 3, remote index 2 lands in slot 0 and is checked first.
			remoteButtons [remoteBtnsCount - i - 1].title = PlayerPrefs.GetString (remoteKeys [0] + i, string.Empty);
			remoteButtons [remoteBtnsCount - i - 1].bundle = PlayerPrefs.GetString (remoteKeys [1] + i, string.Empty);
			// Invariant culture reads "0.5" the same on every device locale; a malformed string
			// throws FormatException.
			remoteButtons [remoteBtnsCount - i - 1].lightsaberHue = float.Parse (PlayerPrefs.GetString (remoteKeys [2] + i, "1"), CultureInfo.InvariantCulture);
			remoteButtons [remoteBtnsCount - i - 1].objectName = PlayerPrefs.GetString (remoteKeys [3] + i, string.Empty);
		}
	}
	public  void 			ChooseTheCurrentRemoteSettings() {
		for (int i = 0; i < remoteBtnsCount; i++) {
			// The first entry whose bundle is not marked 1 wins; if all are marked, or there are
			// none, the defaults apply.
			if (PlayerPrefs.GetInt (remoteButtons [i].bundle, 0) != 1) {
				UseTheRemoteSettings (remoteButtons [i]);
				return;
			}
		}
		UseDefaults ();
	}

	public bool 			IsAppInstalled		(string bundleID) {
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			// Asks the Android PackageManager for the package's launch intent; null, or an
			// exception that is logged, counts as not installed.
			AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
			Debug.Log (" ********LaunchOtherApp ");

			AndroidJavaObject launchIntent = null;
			try {
				launchIntent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", bundleID);
			} catch (Exception ex) {
				Debug.Log ("exception" + ex.Message);
			}
			if (launchIntent == null)
				return false;
			return true;
		} else {
			return false;
		}
	}
}
