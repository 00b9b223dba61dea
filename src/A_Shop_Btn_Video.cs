/*
 * Drives a rewarded-video button with a 60-second cooldown. Refresh runs on enable and every
 * LateUpdate, comparing Time.time with the stored timestamp to either show a countdown or switch
 * the button to its ready "VIDEO" state once. A press in the ready state checks connectivity and
 * asks MADProvider for a rewarded ad. The ad callback restarts the cooldown and grants a random
 * gold amount through A_Shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class A_Shop_Btn_Video : MonoBehaviour {
	Image img;
	/// <summary>
	/// Guards the ready transition so alpha, text and animation change once per cooldown rather
	/// than every frame.
	/// </summary>
	bool active = true;
	/// <summary>
	/// Time.time when the last cooldown started; elapsed time is measured against it.
	/// </summary>
	float time;
	public Text txt;
	public Image timerImage;
	// Use this for initialization
	void Start () {
		img = GetComponent<Image>();
		// Backdating by 60 seconds makes elapsed time exceed 59 on the first Refresh, so the
		// button starts ready.
		time = Time.time-60f;
		active = false;
		GetComponent<Animation>().Stop();
		img.color = new Color(img.color.r, img.color.g, img.color.b,0.5f);
	}

	void OnEnable(){
		Refresh();
	}

	void LateUpdate () {
		Refresh();
	}

	/// <summary>
	/// Refreshes the button state and the countdown timer.
	/// </summary>
	public void Refresh(){
		// Elapsed times above 59 count as finished, so the countdown's last shown value is "0:01",
		// not "0:00".
		if(Time.time-time>59){
			if(!active){
				img.color = new Color(img.color.r, img.color.g, img.color.b,1f);
				txt.text = "VIDEO";
				active = true;
				GetComponent<Animation>().Play();
				if(timerImage!=null)timerImage.fillAmount = 0f;
			}
		}
		else{
			if(Time.time-time>50){
				// Under ten seconds remain here, so a zero is padded in: at 52.5 s elapsed, 7.5
				// truncates to 7 and reads "0:07".
				txt.text = "0:0"+(int)(60-(Time.time-time));
				// Fill shrinks with remaining time: at 15 s elapsed, (60-15)/60 = 0.75.
				if(timerImage!=null)timerImage.fillAmount = (60-(Time.time-time))/60f;
			}
			else{
				txt.text = "0:"+(int)(60-(Time.time-time));
				if(timerImage!=null)timerImage.fillAmount = (60-(Time.time-time))/60f;

			}
		}

	}

	/// <summary>
	/// Shows the video.
	/// </summary>
	public void BtnShowVideo(){
		// The label doubles as the ready flag; presses during the countdown do nothing.
		if(txt.text == "VIDEO"){
			if(Application.internetReachability == NetworkReachability.NotReachable){
				Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().ShowNoInternetMessage();	
			}else{
                ShowVideo();

            }

		}
	}
    public void ShowVideo()
    {
        // OnSuccess is passed as the callback, so cooldown and reward happen only when the
        // provider invokes it.
        FindObjectOfType<MADProvider>().ShowRewardedAD(OnSuccess);
                
    }
    private void OnSuccess()
    {
        active = false;
        GetComponent<Animation>().Stop();
        img.color = new Color(img.color.r, img.color.g, img.color.b,0.5f);
        // Restarts the 60-second countdown from now.
        time = Time.time;
        GetReward();

    }


	/// <summary>
	/// Gets the reward.
	/// </summary>
	void GetReward(){
		// The integer overload excludes the upper bound, so values 0 to 35 are drawn: 0 to 19 give
		// 25 to 500 in steps of 25, and 20 to 35 give amounts between 25 and 150.
		switch(Random.Range(0,36)){
		case 0:
			Camera.main.GetComponent<A_Shop>().AddGold(25,true);
			break;
		case 1:
			Camera.main.GetComponent<A_Shop>().AddGold(50,true);
			break;
		case 2:
			Camera.main.GetComponent<A_Shop>().AddGold(75,true);
			break;
		case 3:
			Camera.main.GetComponent<A_Shop>().AddGold(100,true);
			break;
		case 4:
			Camera.main.GetComponent<A_Shop>().AddGold(125,true);
			break;
		case 5:
			Camera.main.GetComponent<A_Shop>().AddGold(150,true);
			break;
		case 6:
			Camera.main.GetComponent<A_Shop>().AddGold(175,true);
			break;
		case 7:
			Camera.main.GetComponent<A_Shop>().AddGold(200,true);
			break;
		case 8:
			Camera.main.GetComponent<A_Shop>().AddGold(225,true);
			break;
		case 9:
			Camera.main.GetComponent<A_Shop>().AddGold(250,true);
			break;
		case 10:
			Camera.main.GetComponent<A_Shop>().AddGold(275,true);
			break;
		case 11:
			Camera.main.GetComponent<A_Shop>().AddGold(300,true);
			break;
		case 12:
			Camera.main.GetComponent<A_Shop>().AddGold(325,true);
			break;
		case 13:
			Camera.main.GetComponent<A_Shop>().AddGold(350,true);
			break;
		case 14:
			Camera.main.GetComponent<A_Shop>().AddGold(375,true);
			break;
		case 15:
			Camera.main.GetComponent<A_Shop>().AddGold(400,true);
			break;
		case 16:
			Camera.main.GetComponent<A_Shop>().AddGold(425,true);
			break;
		case 17:
			Camera.main.GetComponent<A_Shop>().AddGold(450,true);
			break;
		case 18:
			Camera.main.GetComponent<A_Shop>().AddGold(475,true);
			break;
		case 19:
			Camera.main.GetComponent<A_Shop>().AddGold(500,true);
			break;
		case 20:
			Camera.main.GetComponent<A_Shop>().AddGold(25,true);
			break;
		case 21:
			Camera.main.GetComponent<A_Shop>().AddGold(50,true);
			break;
		case 22:
			Camera.main.GetComponent<A_Shop>().AddGold(75,true);
			break;
		case 23:
			Camera.main.GetComponent<A_Shop>().AddGold(100,true);
			break;
		case 24:
			Camera.main.GetComponent<A_Shop>().AddGold(125,true);
			break;
		case 25:
			Camera.main.GetComponent<A_Shop>().AddGold(150,true);
			break;
		case 26:
			Camera.main.GetComponent<A_Shop>().AddGold(125,true);
			break;
		case 27:
			Camera.main.GetComponent<A_Shop>().AddGold(100,true);
			break;
		case 28:
			Camera.main.GetComponent<A_Shop>().AddGold(75,true);
			break;
		case 29:
			Camera.main.GetComponent<A_Shop>().AddGold(50,true);
			break;
		case 30:
			Camera.main.GetComponent<A_Shop>().AddGold(25,true);
			break;
		case 31:
			Camera.main.GetComponent<A_Shop>().AddGold(50,true);
			break;
		case 32:
			Camera.main.GetComponent<A_Shop>().AddGold(75,true);
			break;
		case 33:
			Camera.main.GetComponent<A_Shop>().AddGold(100,true);
			break;
		case 34:
			Camera.main.GetComponent<A_Shop>().AddGold(125,true);
			break;
		case 35:
			Camera.main.GetComponent<A_Shop>().AddGold(150,true);
			break;
		case 36:
			Camera.main.GetComponent<A_Shop>().AddGold(125,true);
			break;
		default:
			Camera.main.GetComponent<A_Shop>().AddGold(250,true);
			break;
		}
	}
}
