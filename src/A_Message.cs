/*
 * Spawns a message popup from a prefab under the GameController's game screen and fills it by
 * walking fixed child paths, so the prefab must keep that hierarchy or Find returns null and the
 * call throws. The overloads show an income count, a count with an icon, or custom accept-button
 * text with the income parts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class A_Message : MonoBehaviour
{
	public GameObject prefab;

	public void ShowIncomeMessage(string title, string text, int count)
	{
		// Each call creates a new instance, and nothing here destroys it.
		GameObject go = GameObject.Instantiate(prefab, Camera.main.GetComponent<GameController>().GameScreen);
		go.transform.Find("Message_Panel").Find("MainText").GetComponent<Text>().text = text;
		go.transform.Find("Message_Panel").Find("Header").Find("TitleText").GetComponent<Text>().text = title;
		go.transform.Find("Message_Panel").Find("Bottom").Find("Income").Find("Count").GetComponent<Text>().text = count.ToString();
	}


	/// <summary>
	/// Same as the count-only overload, and also swaps the income icon for the given sprite.
	/// </summary>
	public void ShowIncomeMessage(string title, string text, int count, Sprite spr)
	{
		GameObject go = GameObject.Instantiate(prefab, Camera.main.GetComponent<GameController>().GameScreen);
		go.transform.Find("Message_Panel").Find("MainText").GetComponent<Text>().text = text;
		go.transform.Find("Message_Panel").Find("Header").Find("TitleText").GetComponent<Text>().text = title;
		go.transform.Find("Message_Panel").Find("Bottom").Find("Income").Find("Count").GetComponent<Text>().text = count.ToString();
		go.transform.Find("Message_Panel").Find("Bottom").Find("Income").Find("Img").GetComponent<Image>().sprite = spr;
	}

	/// <summary>
	/// Hides both the income count and its icon, then relabels the accept button, so the popup
	/// carries no income display.
	/// </summary>
	public void ShowIncomeMessage(string title, string text, string buttonText)
	{
		GameObject go = GameObject.Instantiate(prefab, Camera.main.GetComponent<GameController>().GameScreen);
		go.transform.Find("Message_Panel").Find("MainText").GetComponent<Text>().text = text;
		go.transform.Find("Message_Panel").Find("Header").Find("TitleText").GetComponent<Text>().text = title;
		go.transform.Find("Message_Panel").Find("Bottom").Find("Income").Find("Count").gameObject.SetActive(false);
		go.transform.Find("Message_Panel").Find("Bottom").Find("Income").Find("Img").gameObject.SetActive(false);
		go.transform.Find("Message_Panel").Find("Bottom").Find("AcceptBtn").Find("txt").GetComponent<Text>().text = buttonText;
	}
}
