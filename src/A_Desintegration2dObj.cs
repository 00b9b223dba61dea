/*
 * Hides and shows a UI element either by stepping the alpha of its Text or Image, or by stepping
 * the Desintegration amount of a _2dxFX_DesintegrationFX on the same object. The Default methods
 * pick between the two by defaultIsTransparent, and the WithDelay variants defer the call by delay
 * seconds through Invoke. isDesintegrated records the hidden state, so a hide only starts from
 * shown, a show only from hidden, and either only on an active object. With auto on, the two alpha
 * coroutines restart each other in an endless fade loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class A_Desintegration2dObj : MonoBehaviour {
	public bool defaultIsTransparent = true;
	/// <summary>
	/// Alpha that a show fades up to, and the effect amount that a dissolve ends at.
	/// </summary>
	public float opacityLimit = 1f;
	/// <summary>
	/// Alpha that a hide fades down to, and the effect amount that a reassemble ends at; 0 unless
	/// set.
	/// </summary>
	public float transparencyLimit;
	public bool auto;
	/// <summary>
	/// Seconds between steps; with step 0.05 and speed 0.05, a full fade from 1 to 0 takes 20
	/// steps, about one second.
	/// </summary>
	public float speed = 0.05f;
	public float step = 0.05f;
	/// <summary>
	/// One flag for every instance: each coroutine sets it when it starts and clears it when it
	/// finishes.
	/// </summary>
	public static bool		desintegrateProcessing;
	public bool isDesintegrated;
	public float delay;
	public bool isText;
	public bool buttonIsBlocked;
	public bool doNotDissapearOnStart;

	public void 	Start		() {
		// Decided once here; the alpha coroutines then use Text when this is true and Image
		// otherwise.
		if (gameObject.GetComponent<Text>() != null) {
			isText = true;
		}
		if (!doNotDissapearOnStart) {
			if (defaultIsTransparent) {
				BecomeTransparent ();
			} else {
				Desintegrate ();
			}
		}
	}
	
	private void 	OnEnable	() {
		if (auto) {
			StartCoroutine ("BecomingTransparent");
		}
	}

	public void 	DefaultDisappearWithDelay	() {
		if (defaultIsTransparent) {
			BecomeTransparentWithDelay ();
		} else {
			DesintegrateWithDelay ();
		}
	}

	public void 	DefaultAppearWithDelay		() {
		if (defaultIsTransparent) {
			BecomeOpaqueWithDelay ();
		} else {
			IntegrateWithDelay ();
		}
	}

	public void 	DefaultDisappear			() {
		if (defaultIsTransparent) {
			BecomeTransparent ();
		} else {
			Desintegrate ();
		}	
	}

	public void 	DefaultAppear				() {
		if (defaultIsTransparent) {
			BecomeOpaque ();
		} else {
			Integrate ();
		}
	}
	
	public void 	DesintegrateWithDelay		() {
		Invoke ("Desintegrate", delay);
	}

	public void 	IntegrateWithDelay			() {
		Invoke ("Integrate", delay);
	}

	public void 	Desintegrate				() {
		if((!isDesintegrated) && (gameObject.activeSelf)) {
			StartCoroutine ("Desintegration");
		}
	}

	public void 	Integrate					() {
		if((isDesintegrated) && (gameObject.activeSelf)) {
			StartCoroutine ("Integration");
		}
	}

	public void 	BecomeTransparentWithDelay	() {
		Invoke ("BecomeTransparent", delay);
	}

	public void 	BecomeOpaqueWithDelay		() {
		Invoke ("BecomeOpaque", delay);
	}


	public void 	BecomeTransparent			() {
		if (!isDesintegrated & gameObject.activeSelf) {
			StartCoroutine ("BecomingTransparent");
		}
	}
	
	public void 	BecomeOpaque				() {
		if (isDesintegrated & gameObject.activeSelf) {
			StartCoroutine ("BecomingOpaque");
		}
	}

	IEnumerator 	Desintegration				() {
		desintegrateProcessing = true;
		if (buttonIsBlocked) {
			// Needs a Button on this object; BecomingOpaque and Integration turn it back on.
			GetComponent<Button> ().enabled = false;
		}

		// Stops once the amount is within 0.05 of opacityLimit, then snaps to it; from 0 with
		// limit 1 and step 0.05 it stops at 0.95 and is set to 1.
		while(gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration < opacityLimit-0.05f) {
			gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration += step;
			yield return new WaitForSeconds(speed);
		}
		gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration = opacityLimit;
		isDesintegrated = true;
		desintegrateProcessing = false;
	}
	
	IEnumerator 	BecomingOpaque				() {
		desintegrateProcessing = true;
		if (isText) {
			// Text and Image both run until alpha reaches the limit and may pass it by up to one step.
			while(gameObject.GetComponent<Text>().color.a < (opacityLimit)) {
				gameObject.GetComponent<Text>().color = new Color(gameObject.GetComponent<Text>().color.r, gameObject.GetComponent<Text>().color.g, gameObject.GetComponent<Text>().color.b, gameObject.GetComponent<Text>().color.a + step);
				yield return new WaitForSeconds(speed);
			}
		} else {
			while(gameObject.GetComponent<Image>().color.a < (opacityLimit)) {
				gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r, gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a + step);
				yield return new WaitForSeconds(speed);
			}
		}

		if (buttonIsBlocked) {
			GetComponent<Button> ().enabled = true;
		}
		isDesintegrated = false;
		desintegrateProcessing = false;
		// StopAllCoroutines clears any other coroutine on this behaviour before the opposite fade
		// starts, keeping one fade running at a time.
		if (auto) {
			StopAllCoroutines();
			StartCoroutine ("BecomingTransparent");
		}
	}
	
	IEnumerator 	BecomingTransparent			() {
		desintegrateProcessing = true;
		if (buttonIsBlocked) {
			GetComponent<Button> ().enabled = false;
		}
		if (isText) {
			// Alpha can end below transparencyLimit: from 1 with step 0.3 and limit 0 it goes 0.7,
			// 0.4, 0.1, -0.2 and stops.
			while(gameObject.GetComponent<Text>().color.a > transparencyLimit) {
				gameObject.GetComponent<Text>().color = new Color(gameObject.GetComponent<Text>().color.r, gameObject.GetComponent<Text>().color.g, gameObject.GetComponent<Text>().color.b, gameObject.GetComponent<Text>().color.a - step);
				yield return new WaitForSeconds(speed);
			}
		} else {
			while(gameObject.GetComponent<Image>().color.a > transparencyLimit) {
				gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r, gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a - step);
				yield return new WaitForSeconds(speed);
			}
		}
		isDesintegrated = true;
		desintegrateProcessing = false;
		if (auto) {
			StopAllCoroutines();
			StartCoroutine ("BecomingOpaque");
		}
	}
	
	IEnumerator 	Integration					() {
		desintegrateProcessing = true;
		while(gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration > transparencyLimit) {
			gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration -= step;
			// Clamped so the amount never ends below transparencyLimit.
			if(gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration < transparencyLimit) {
				gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration = transparencyLimit;
			}
			yield return new WaitForSeconds(speed);
		}
		isDesintegrated = false;
		gameObject.GetComponent<_2dxFX_DesintegrationFX>().Desintegration = transparencyLimit;
		if (buttonIsBlocked) {
			GetComponent<Button> ().enabled = true;
		}
		desintegrateProcessing = false;
	}
}
