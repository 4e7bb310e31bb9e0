/*
 * Connects the Facebook and Twitter buttons to a share flow built on ShareSDK. Start registers one
 * click handler for both buttons, names the object that receives SDK callbacks, opens the SDK and
 * gives each platform its config table. A click starts ShowContent, which waits 0.2 seconds and
 * then opens the SDK share view with text, a title, a link and the Highestscore.png image read
 * from the persistent data folder. ShareResultShow decodes a JSON status message and shows a short
 * native Android notice through the player activity.
 */
using UnityEngine;
using System.Collections;

public class SocialShare : MonoBehaviour {
	  public			GameObject		facebook;//social software plugin
	  public			GameObject		twitter;
	  public			UILabel			sharelable;//share Result show
	
	  // Use this for initialization
		void Start () {
				// Both buttons share one handler, and ShowContent picks the platform by the
				// clicked object's name, so these objects must be named Facebook and Twitter.
				UIEventListener.Get (facebook).onClick += ShowSocialShare;
				UIEventListener.Get (twitter).onClick += ShowSocialShare;
	  		
		// SDK results are sent to the scene object with this name.
		cn.sharesdk.unity3d.ShareSDK.setCallbackObjectName("Main Camera");
		// The SDK is opened before any platform config is set below.
		cn.sharesdk.unity3d.ShareSDK.open("YOUR_SHARESDK_APP_KEY");
		System.Collections.Hashtable facebookConfig = new System.Collections.Hashtable();
		facebookConfig.Add("api_key","YOUR_FACEBOOK_APP_ID");
		facebookConfig.Add("app_secret","YOUR_FACEBOOK_APP_SECRET");
		
		cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.Facebook, facebookConfig);
		
		System.Collections.Hashtable twitterConfig = new System.Collections.Hashtable();
		twitterConfig.Add("consumer_key","YOUR_TWITTER_CONSUMER_KEY");
		twitterConfig.Add("consumer_secret","YOUR_TWITTER_CONSUMER_SECRET");
		twitterConfig.Add("redirect_uri","http://www.candygame.example");
		
		cn.sharesdk.unity3d.ShareSDK.setPlatformConfig(cn.sharesdk.unity3d.PlatformType.Twitter, twitterConfig);
		}
		
	/// <summary>
	/// Delays the capture 0.2 seconds, then saves the screen as Highestscore.png, the file name
	/// ShowContent attaches as the share image.
	/// </summary>
	IEnumerator HighestScoreScreenshot()
	{
			yield return new WaitForSeconds(0.2f);
			Application.CaptureScreenshot("Highestscore.png");
	}
  	/// <summary>
    /// Display Socail Plugin View
    /// </summary>
    /// <param name="game">GameObject object</param>
	private		void ShowSocialShare(GameObject game)
	{       
			// Passes only the clicked button's name, so the delay runs in the coroutine and not in
			// the click handler.
			StartCoroutine(ShowContent(game.name));
	}
		IEnumerator ShowContent(string buttonName)
		{   
			yield return new WaitForSeconds(0.2f);
			// The keys content, image, title, url and type are what the share view reads; type is
			// the integer value of ShareType.Image turned into a string.
			System.Collections.Hashtable content = new System.Collections.Hashtable();
			content["content"] = "To have a try to see how much your dinosaur can eat! https://play.google.com/store/apps/details?id=com.example.CandyMonsterLegendUSA";
			content["image"] = Application.persistentDataPath+"/Highestscore.png";
			content["title"]="Candy MonsTer Legend";
			content["url"] = "http://www.candygame.example";
			content["type"] = System.Convert.ToString((int)ShareType.Image);
			cn.sharesdk.unity3d.ShareResultEvent evt = new cn.sharesdk.unity3d.ShareResultEvent(ShareResultHandler);
			// A button name other than Facebook or Twitter opens no share view.
			switch(buttonName)
			{
					case "Facebook":
									cn.sharesdk.unity3d.ShareSDK.showShareView(cn.sharesdk.unity3d.PlatformType.Facebook,content,null);
									break;
					case "Twitter":
									cn.sharesdk.unity3d.ShareSDK.showShareView(cn.sharesdk.unity3d.PlatformType.Twitter,content,null);
					break;
			}
     }
	/// <summary>
	/// Authorizes the platform that matches the button name; the result arrives at
	/// AuthResultHandler.
	/// </summary>
	private void UserAuthorize(GameObject game)
	{  
		cn.sharesdk.unity3d.AuthResultEvent evt = new cn.sharesdk.unity3d.AuthResultEvent(AuthResultHandler);
		switch(game.name)
		{
				case "Twitter":
									cn.sharesdk.unity3d.ShareSDK.authorize(cn.sharesdk.unity3d.PlatformType.Twitter,evt);
									break;
				case "Facebook":
									 cn.sharesdk.unity3d.ShareSDK.authorize(cn.sharesdk.unity3d.PlatformType.Facebook,evt);
									break;
		}
	}
	
	/// <summary>
	/// Requests the user profile for Facebook or Twitter; any other platform type does nothing.
	/// </summary>
	private void GetUserInfo(cn.sharesdk.unity3d.PlatformType type)
	{
		cn.sharesdk.unity3d.GetUserInfoResultEvent evt = new cn.sharesdk.unity3d.GetUserInfoResultEvent(GetUserInfoResultHandler);
		
		switch(type)
		{
		case cn.sharesdk.unity3d.PlatformType.Facebook:
			cn.sharesdk.unity3d.ShareSDK.getUserInfo(cn.sharesdk.unity3d.PlatformType.Facebook, evt);
			break;
		case cn.sharesdk.unity3d.PlatformType.Twitter:
			cn.sharesdk.unity3d.ShareSDK.getUserInfo(cn.sharesdk.unity3d.PlatformType.Twitter, evt);
			break;
		}
	}
	/// <summary>
	/// On Fail the error table supplies error_code and error_msg for the log; any state other than
	/// the three checked is ignored.
	/// </summary>
	private void AuthResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, System.Collections.Hashtable error)
	{
		if (state == cn.sharesdk.unity3d.ResponseState.Success)
		{
			Debug.Log("success !");
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
		{
			Debug.Log("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
		{
			Debug.Log("cancel !");
		}
	}
	
	private void GetUserInfoResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, System.Collections.Hashtable user, System.Collections.Hashtable error)
	{
		if (state == cn.sharesdk.unity3d.ResponseState.Success)
		{
			Debug.Log("get user result :");
			Debug.Log(MiniJSON.jsonEncode(user));
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
		{
			Debug.Log ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
		{
			Debug.Log ("cancel !");
		}
	}
	private void ShareResultHandler(cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, System.Collections.Hashtable shareInfo, System.Collections.Hashtable error, bool end)
	{    
		if (state == cn.sharesdk.unity3d.ResponseState.Success)
		{
			Debug.Log("share result :");
			Debug.Log(MiniJSON.jsonEncode(shareInfo));
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
		{   
			Debug.Log ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
		}
		else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
		{
			Debug.Log ("cancel !");
		}
	}
	
		/// <summary>
		/// Shows mes on the label for two seconds, then clears it.
		/// </summary>
		IEnumerator ShortMessageLable(string mes)
	{
			sharelable.text=mes;
			yield return new WaitForSeconds(2); 
			sharelable.text=string.Empty;
	}

	private void ShareResultShow(string message)
	{    
            Debug.Log("nishiwodeai");
			// A message that fails to decode or decodes to an empty table returns early.
			System.Collections.Hashtable sharedItem = MiniJSON.jsonDecode(message) as System.Collections.Hashtable;
			if (sharedItem == null || sharedItem.Count <= 0)
			{
				return;
			}
		    // A missing status key gives Convert.ToInt32 a null and yields 0, which matches no
		    // case, so no notice is shown.
		    int status = System.Convert.ToInt32(sharedItem["status"]);
		    // Status 1, 2 and 3 map to the success, failure and cancel notices.
		    switch (status)
			{
				case 1:
						 ShowShortMessage("Share Success");
						break;
				case 2:
		                ShowShortMessage("Share Failure");
						break;
				case 3:
		                ShowShortMessage("Share Cancle");
						break;
			}    
	}
	
		void ShowShortMessage(string message)
	{
		// Calls ShortMessageDisplay on the current Unity player activity, which needs an Android
		// runtime; the using blocks dispose both Java handles.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
		    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ShortMessageDisplay", message);
			}
		}
	}
}
