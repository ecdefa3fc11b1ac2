using UnityEngine;

public class SocialController : MonoBehaviour {

	//シェア文言（LINE、twitter
	private string postTextJp = "勇者を放置してたら魔王を倒してた！【放置クエスト】";
	private string postTextEn = "The RPG where you save the world by ignoring it! [Automatic RPG]";	//Automatic RPG
	/// <summary>
	/// The hashtags carry a space on each side so that, appended straight after the message text,
	/// the tag stays separated from the text before it and anything added after.
	/// </summary>
	private string postHushJP = " #放置クエスト ";
	private string postHushEN = " #AutomaticRPG ";	//Automatic RPG
	private string postURL = "https://idle-quest.example/";	//URL
	private string postURLEn = "https://idle-quest.example/en/";	//URL
	private string reviewURLiOS = "https://appstore.example/app/idle-quest";	//レビューURLiOS
	private string reviewURLAndroid = "https://playstore.example/app/idle-quest";	//レビューURLAndroid
	
	/// <summary>
	/// LINE投稿ボタンをタップ
	/// </summary>
	public void PostLine(){
		string postStr = string.Empty;
		// Japanese selects the Japanese text and hashtag; any other language falls back to
		// English.
		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			postStr = (postTextJp+postHushJP);
		} else {
			postStr = (postTextEn+postHushEN);
		}
		Application.OpenURL("https://line.me/R/msg/text/?" + System.Uri.EscapeDataString(postStr + PostURL()));
	}
	
	/// <summary>
	/// Twitter投稿ボタンをタップ
	/// </summary>
	public void PostTwitter(){

		string postStr = string.Empty;
		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			postStr = (postTextJp+postHushJP);
		} else {
			postStr = (postTextEn+postHushEN);
		}
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(postStr) + "&url=" + System.Uri.EscapeDataString(PostURL()));
	}

	string PostURL(){
		if(GlobalParam.langage == GlobalParam.LANGAGE.JP){
			return postURL;
		}
		return postURLEn;
	}
	
	/// <summary>
	/// レビューボタンをタップ
	/// </summary>
	public void ReviewWebJump(){
				// The Android store page is opened whatever platform the game runs on.
				Application.OpenURL(reviewURLAndroid);		// さっさと開く
	}
}
