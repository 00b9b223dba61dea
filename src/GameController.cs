using UnityEngine;
using UnityEngine.UI;

using DeadMosquito.AndroidGoodies;
#if UNITY_ANALYTICS
using UnityEngine.Analytics;
#endif

public class GameController : MonoBehaviour {
	public 			IADManager 	iadManager;
	public Animation weaponAnimation;
	public Text titleOfWeapons;
	public Text tipsOfWeapons;
	public GameObject experienceController;
	public GameObject btnBack;
	public GameObject btnConf;
	public GameObject ColorizeRight;
	public GameObject ColorizeLeft;
	public GameObject btnColorizeRight;
	public GameObject btnColorizeLeft;
	[Space]public Transform GameScreen;

	public GameObject MadController;
	public GameObject clip;
	public GameObject switcher;
	public InfoController infoController;
	[Space]public Animation[] objForDissapear;
	private 			void 		Awake						() {
		MadController = FindObjectOfType<MAdController> ().gameObject;
	}
	public 				void 		Start						() {
		if (CheckPermissionForAds () || Application.platform != RuntimePlatform.Android) {
			MadController.SetActive (true);
		}
	}

	public bool CheckPermissionForAds() {
		if (AGPermissions.IsPermissionGranted ("android.permission.ACCESS_NETWORK_STATE") 
			&& AGPermissions.IsPermissionGranted ("android.permission.ACCESS_WIFI_STATE") 
			&& AGPermissions.IsPermissionGranted ("android.permission.READ_PHONE_STATE") 
			&& AGPermissions.IsPermissionGranted ("android.permission.INTERNET") 
			&& AGPermissions.IsPermissionGranted ("android.permission.WRITE_EXTERNAL_STORAGE") 
			&& AGPermissions.IsPermissionGranted ("android.permission.ACCESS_COARSE_LOCATION") 
			&& AGPermissions.IsPermissionGranted ("android.permission.ACCESS_FINE_LOCATION"))
			return true;
		return false;
	}
		
}
