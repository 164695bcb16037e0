/*
 * Shares a fixed promotional message to Twitter through the UniShare singleton, logging analytics
 * events and showing the handheld activity indicator while a request is in flight. Start
 * subscribes to the singleton's share and authorization callbacks, and OnDestroy removes them.
 * ShareOnTwitter either shares at once or authorizes first, and after a successful login
 * onAuthCallBack shares. The indicator is stopped in onShareCallBack or on a failed login.
 */
using System.Collections.Generic;
using UnityEngine;
using UniShare;
 
public class ShareScript : MonoBehaviour {
 
	private string shareText;
	
	private bool isInited = false;
	private bool isSharing = false;
 
	private Twitter twitterInstance;
 
	private string logText = string.Empty;
	/// <summary>
	/// Collects each failed share result; the shown code only adds to it.
	/// </summary>
	protected List<ResponseResult> failedList = new List<ResponseResult> ();
 
	void Start () {
		// Start must run before ShareOnTwitter, since twitterInstance is assigned only here.
		twitterInstance = Twitter.instance;
		twitterInstance.OnCallBack += onShareCallBack;
		twitterInstance.OnOauthCallBack += onAuthCallBack;
 
		shareText = "Rush to evade the impending end of the world as you GET TO THE CHOPPER in record time and save yourself. https://play.google.com/store/apps/details?id=com.zendaria.gettothechopper";
		
		isInited = true;
	}
 
	public void ShareOnTwitter(){
		
		GA.API.Design.NewEvent("ShareTwitter:Start");
		Handheld.StartActivityIndicator();
 
		logText += "is binded "+twitterInstance.IsBinded;
 
        // When not yet bound, the share is deferred until onAuthCallBack reports a successful
        // login.
        if(twitterInstance.IsBinded){
        	twitterInstance.Share(shareText);
		}else{		
			twitterInstance.Authorize();	
		}
	}
 
 
	public void onShareCallBack(ResponseResult res){
		string info = string.Empty;
		if(res.returnType == ReturnType.Success){
			Debug.Log("share sucess");
			GA.API.Design.NewEvent("ShareTwitter:Complete");
 			info = string.Format("Share to {0} success!\n",res.platformType.ToString());
		}else{
			info = string.Format("Share to {0} failed:{1}|{2}\n",res.platformType.ToString(),res.returnType.ToString(),res.description.ToString());
			GA.API.Design.NewEvent("ShareTwitter:Failed");
			failedList.Add(res);
		}
		logText = string.Format("{0}{1}",logText,info);
		Handheld.StopActivityIndicator();
	}
 
	public void onAuthCallBack(PlatformType pType,bool success ){
		if(success){
			GA.API.Design.NewEvent("ShareTwitter:LogInSuccess");
			twitterInstance.Share(shareText);
		}else{
			GA.API.Design.NewEvent("ShareTwitter:LogInError");
			logText += "\n error at login";
			Handheld.StopActivityIndicator();
		}
	}
 
	void OnDestroy() {
		// Unsubscribing stops the singleton from calling back into this destroyed component.
		twitterInstance.OnCallBack -= onShareCallBack;
		twitterInstance.OnOauthCallBack -= onAuthCallBack;
	}
}
