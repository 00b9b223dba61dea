/*
 * Animates a blade Image's fillAmount in 0.1 steps to switch a saber on or off, with sounds and
 * the AWeaponController active flag. ChangeLsHue stores a new hue and turns the blade off, and two
 * seconds later On applies that hue and grows the blade again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LightsaberSmall : MonoBehaviour {
	bool 		coroutineIsWorking;
	public		AudioSource a_Source;
	public 		Image 		Blade;
	public 		AudioClip 	sndOn;
	public 		AudioClip 	sndOff;
	private _2dxFX_HSV  currentHue;

	public void ChangeLsHue					(float hue) {
		// On copies this hue into the blade's _2dxFX_HSV when it next switches on.
		currentHue = new _2dxFX_HSV ();
		currentHue._HueShift = hue;
		Off ();
		Invoke ("On", 2f);
	}
	public void Awake						() {
		a_Source = GetComponent<AudioSource> ();
		a_Source.playOnAwake = false;
	}
	public IEnumerator	SaberOn				() {
		while (Blade.GetComponent<Image> ().fillAmount < 1.0f) {
			Blade.GetComponent<Image> ().fillAmount += 0.1f;
			yield return new WaitForSeconds (0.1f * Time.deltaTime);
		}
	}
	public IEnumerator	SaberOff			() {
		while (Blade.GetComponent<Image> ().fillAmount > 0) {
			Blade.GetComponent<Image> ().fillAmount -= 0.1f;
			yield return new WaitForSeconds (0.1f * Time.deltaTime);
		}
	}
	public void			Off					() {
		// Only a fully drawn blade can switch off.
		if (Blade.GetComponent<Image> ().fillAmount < 1f)
			return;
		if (this.gameObject.activeSelf) {
			StopAllCoroutines ();
			StartCoroutine (SaberOff());
			// The hum stops before the off sound, which plays on the same source.
			GetComponent<AudioSource> ().Stop ();
			if (sndOff != null) {
				a_Source.PlayOneShot (sndOff);
			}

			GetComponent<AWeaponController> ().IsActive = false;
		}
	}
	public void			On					() {
		// Switches on only when the weapon is inactive, the object is active and the blade is
		// empty.
		if (!this.GetComponent<AWeaponController> ().IsActive && this.gameObject.activeSelf && Blade.GetComponent<Image> ().fillAmount <= 0.0f) {
			Blade.GetComponent<_2dxFX_HSV> ()._HueShift = currentHue._HueShift;
			StopAllCoroutines ();
			StartCoroutine (SaberOn());
			if (sndOn != null) {
				a_Source.PlayOneShot (sndOn);
			}
			GetComponent<AWeaponController> ().IsActive = true;
			// The looping source plays after the on sound so the hum starts with the blade.
			GetComponent<AudioSource> ().Play ();
		}
	}
}
