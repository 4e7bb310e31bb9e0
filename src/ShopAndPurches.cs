/*
 * Runs the shop. Start wires seven buttons to one click handler, which picks the product by the
 * clicked object's name, logs an analytics event, and then either starts a store purchase or
 * trades 400 candy for one egg. The store's callbacks, subscribed in OnEnable and removed in
 * OnDisable, grant currency on success. Notices, the click sound and label refreshes go through
 * SendMessage to methods that MenuScene defines, so this component works only on the same
 * GameObject as a MenuScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopAndPurches : MonoBehaviour
{
	public GameObject	buyCandyButton1			=	null;
	public GameObject	buyCandyButton2			=	null;
	public GameObject	buyCandyButton3			=	null;
	public GameObject	buyEggButton1			=	null;
	public GameObject	buyEggButton2			=	null;
	public GameObject	buyEggButton3			=	null;
	public GameObject	candyBuyEggButton		=	null;
	private GameData	gamedata				=	null;
	
	public GameObject	adlable					= null;
	
	/// <summary>
	/// Set by CanMakePayments. Purchases start only when it equals "istrue"; any other value,
	/// including the starting one, makes BuyItem show "Unable to connect". Being static, it keeps
	/// its value across scene loads.
	/// </summary>
	private static string canpay = "isfale";

	private void Awake ()
	{
		gamedata = GameObject.FindWithTag ("GamDatMan").GetComponent<GameData>();
	}

	
	private void Start ()
	{
		Umeng.Analytics.StartWithAppKeyAndChannelId ("YOUR_UMENG_APP_KEY","GooglePlay");
		Umeng.GA.StartLevel("StartGameLevel");
		


		// All seven buttons share one handler, which dispatches on the object's name. A renamed
		// button therefore falls through to the default case and does nothing.
		UIEventListener.Get (buyCandyButton1).onClick += BuyCanyAndEggs;
		UIEventListener.Get (buyCandyButton2).onClick += BuyCanyAndEggs;
		UIEventListener.Get (buyCandyButton3).onClick += BuyCanyAndEggs;
		UIEventListener.Get (buyEggButton1).onClick += BuyCanyAndEggs;
		UIEventListener.Get (buyEggButton2).onClick += BuyCanyAndEggs;
		UIEventListener.Get (buyEggButton3).onClick += BuyCanyAndEggs;
		UIEventListener.Get (candyBuyEggButton).onClick += BuyCanyAndEggs;


		// Hides the ad label when an earlier purchase has already set RemoveAdd.
		if (gamedata.RemoveAdd) {
			
			if (adlable.activeSelf) {
				adlable.SetActive (false);
			}
		}
	}

	private void BuyCanyAndEggs (GameObject game)
	{
		// SendMessage reaches MenuScene's private ButtonSoundPlay on this GameObject.
		SendMessage ("ButtonSoundPlay");

		// Carries the price under the "$" key as an attribute of the analytics event.
		Dictionary<string, string> eventLocationDic = new Dictionary<string, string>();
		switch (game.name) {
		case "BuyCandyButton1":	
			eventLocationDic.Add("$","0.99");
			Umeng.Analytics.Event("candymonsterlegend_candyone", eventLocationDic, 1);
			BuyItem ("CANDY_ONE");
			break;

		case "BuyCandyButton2":
			eventLocationDic.Add("$","4.99");
			Umeng.Analytics.Event("candymonsterlegend_candytwo", eventLocationDic, 1);
			BuyItem ("CANDY_TWO");
			break;

		case "BuyCandyButton3":
			eventLocationDic.Add("$","9.99");
			Umeng.Analytics.Event("candymonsterlegend_candythree", eventLocationDic, 1);
			BuyItem ("CANDY_THREE");
			break;

		case "BuyEasterEggButton1":
			eventLocationDic.Add("$","0.99");
			Umeng.Analytics.Event("candymonsterlegend_eggone", eventLocationDic, 1);
			BuyItem ("EGG_ONE");
			break;

		case "BuyEasterEggButton2":
			eventLocationDic.Add("$","4.99");
			Umeng.Analytics.Event("candymonsterlegend_eggtwo", eventLocationDic, 1);
			BuyItem ("EGG_TWO");
			break;

		case "BuyEasterEggButton3":
			eventLocationDic.Add("$","9.99");
			Umeng.Analytics.Event("candymonsterlegend_eggthree", eventLocationDic, 1);
			BuyItem ("EGG_THREE");
			break;

		case "CandyBuyEggButton":
			// The candy-for-egg trade is logged as one item costing 400.
			Umeng.GA.Buy("candymonsterlegend_candybuyegg",1,400);
			CandyBuyEgg();
			break;

		default:
			break;
		}
	}

	private void BuyItem (string productId)
	{	
		// The wait notice is shown first and, when payments are unavailable, is replaced at once
		// by "Unable to connect".
		SendMessage ("ShortTimeNoticInfoLable", "Please Wait ...");	
		if (canpay == "istrue") {
			GoogleInAppBilling.PurchaseToBuy(productId);
		} else {
			SendMessage ("ShortTimeNoticInfoLable", "Unable to connect");	
		}
	}

	private void CandyBuyEgg ()
	{
		// For example, 950 candy becomes 550 and the egg count rises by one, while 399 leaves both
		// unchanged and shows the notice. The labels are refreshed either way.
		if (gamedata.candyNumber >= 400) {
			gamedata.candyNumber -= 400;
			gamedata.easterEggsNumber++;
		} else {
			SendMessage ("ShortTimeNoticInfoLable", "Not enough candy");	
		}

		SendMessage ("CandyAndEggNumUIlableDisplay");

	}
	/// <summary>
	/// google陀螺购买成功的回调函数 </summary>
	/// <param name="nameString"> 购买商品的名字 </param>
	void ProvideProduct (string nameString)
	{
		// Any successful purchase sets RemoveAdd, whatever the product. An unknown product id
		// still shows the message and removes ads, but adds no currency.
		SendMessage ("ShortTimeNoticInfoLable", "Pay for success");		

		if (!gamedata.RemoveAdd) {
			gamedata.RemoveAdd = true;
			if (adlable.activeSelf) {
				adlable.SetActive (false);
			}
		}

		switch (nameString) {
		case "CANDY_ONE":
			Umeng.GA.Pay(0.99, Umeng.GA.PaySource.Paypal, "candymonsterlegend_candyone",1, 0.99);
			// For example, CANDY_ONE raises 100 candy to 1600.
			gamedata.candyNumber += 1500;			
			break;

		case "CANDY_TWO":
			Umeng.GA.Pay(4.99, Umeng.GA.PaySource.Paypal, "candymonsterlegend_candytwo",1, 4.99);
			gamedata.candyNumber += 8500;	
			break;

		case "CANDY_THREE":
			Umeng.GA.Pay(9.99, Umeng.GA.PaySource.Paypal, "candymonsterlegend_candythree",1, 9.99);
			gamedata.candyNumber += 20000;
			break;

		case "EGG_ONE":
			Umeng.GA.Pay(0.99, Umeng.GA.PaySource.Paypal, "candymonsterlegend_eggone",1, 0.99);
			gamedata.easterEggsNumber += 6;
			break;

		case "EGG_TWO":
			Umeng.GA.Pay(4.99, Umeng.GA.PaySource.Paypal, "candymonsterlegend_eggtwo",1, 4.99);
			gamedata.easterEggsNumber += 35;
			break;

		case "EGG_THREE":
			Umeng.GA.Pay(9.99, Umeng.GA.PaySource.Paypal, "candymonsterlegend_eggthree",1, 9.99);
			gamedata.easterEggsNumber += 80;
			break;

		default:
			break;
		}

		SendMessage ("CandyAndEggNumUIlableDisplay");
	}

	private void CanMakePayments (string cantopay)
	{
		Debug.Log ("cameraConnectdddddddddddd" + cantopay);
		// The store's answer replaces the flag, so only the latest report counts.
		canpay = cantopay;

	}

	private void PurchaseFailure ()
	{
		SendMessage ("ShortTimeNoticInfoLable", "Pay for Failure");	
	}



	private void OnEnable ()
	{
		Debug.Log ("Registering for AdMob Events");

		// Because the store's events hold these handlers, unsubscribing in OnDisable stops them
		// from running on a disabled component. Pairing += with -= also prevents a double grant
		// after re-enabling.
		GoogleInAppBilling.PurchaseSuccesse += ProvideProduct;
		GoogleInAppBilling.PurchaseFailure += PurchaseFailure;

	}

	private void OnDisable ()
	{
		Debug.Log ("Unregistering for AdMob Events");
		GoogleInAppBilling.PurchaseSuccesse -= ProvideProduct;
		GoogleInAppBilling.PurchaseFailure -= PurchaseFailure;
	}


}
