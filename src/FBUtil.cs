/*
 * Wraps the Facebook SDK calls the game uses: init, login, wall posts, invites, screenshot sharing
 * and Graph queries. Posting or inviting while logged out stores the wanted action, logs in, and
 * OnLoggedIn then runs it. Screenshot sharing chains callbacks: upload the image, read the photo
 * id, fetch the photo details, then post a feed entry.
 */
using UnityEngine;
using System.Collections;

public class FBUtil : MonoBehaviour {
	public const int ACTION_POST_WALL = 1;
	public const int ACTION_INVITE_FRIEND = 2;
	public const int ACTION_TAKE_SCREENSHOT = 3;
	
	// Singleton Properties
	private static FBUtil fbUtil;
	
	// Params
	public FBPostFeedItem fbFeedItem;
	public FBInviteFriendItem fbInviteFriendItem;
	public string lastResponse = string.Empty;
	public string ApiQuery = string.Empty;
	private Texture2D lastResponseTexture;
	
	private int nextActionAfterLogin = -1;
	private string photoId = string.Empty;
	
	void Awake(){
		// The last instance to wake replaces any earlier one, and Instance returns null until some
		// Awake has run.
		fbUtil = this;
	}

	// Use this for initialization
	void Start () {
		CallFBInit();
	}
	
	public static FBUtil Instance(){
		return fbUtil;
	}
	
	public void LoginFB(){
		FB.Login("email,publish_actions,user_photos",LoginCallback);
	}
	
	void LoginCallback(FBResult result){
		if(FB.IsLoggedIn){
			OnLoggedIn();
		}
	}
	
	public void CallFBInit() {
		FB.Init(OnInitComplete,OnHideUnity);
	}
	
	public void OnInitComplete(){
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}
	
	private void OnHideUnity(bool isGameShown){
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	private void OnLoggedIn() {
		GameContext.USER_NAME = FB.UserId;
		GameContext.PASS = FB.AccessToken;
		// The pending action runs only while GameContext.IS_LOGINED is false, and is reset to -1
		// first so a later login does not repeat it; only the post and invite actions are handled
		// here.
		if(!GameContext.IS_LOGINED){
			switch(nextActionAfterLogin){
			case ACTION_POST_WALL:
				nextActionAfterLogin = -1;
				DoPostWall();
				break;
			case ACTION_INVITE_FRIEND:
				nextActionAfterLogin = -1;
				DoInviteFriend();
				break;
			}
		}
	}
	
	public void PostWall(){
		if(!FB.IsLoggedIn){
			nextActionAfterLogin = ACTION_POST_WALL;
			LoginFB();
		} else {
			DoPostWall();
		}
	}
	
	public void DoPostWall(){
		if(fbFeedItem == null){
			fbFeedItem = new FBPostFeedItem();
		}
		
		FB.Feed(
			toId: fbFeedItem.feedToId,
			link: fbFeedItem.feedLink,
			linkName: fbFeedItem.feedLinkName,
			linkCaption : fbFeedItem.feedLinkCaption,
			linkDescription: fbFeedItem.feedLinkDescription,
			picture: fbFeedItem.feedPicture,
			mediaSource: fbFeedItem.feedMediaSource,
			actionName: fbFeedItem.feedActionName,
			actionLink: fbFeedItem.feedActionLink,
			reference: fbFeedItem.feedReference,
			callback: LogCallback
		);
	}
	
	void  LogCallback(FBResult result){
		
	}
	
	public void InviteFriend(){
		if(!FB.IsLoggedIn){
			nextActionAfterLogin = ACTION_INVITE_FRIEND;
			LoginFB();
		} else {
			DoInviteFriend();
		}
	}
	
	private void DoInviteFriend(){
		if(fbInviteFriendItem == null){
			fbInviteFriendItem = new FBInviteFriendItem("Nhào zô","Mời chơi tham gia đấu trường tank rực lửa");
		}
		
		FB.AppRequest(
			fbInviteFriendItem.message,
			null,
			string.Empty,
			null,
			null,
			fbInviteFriendItem.title,
			appRequestCallback
		);
	}
	
	void appRequestCallback(FBResult result){
		if(result != null){
			
		}
	}
	
	public IEnumerator MakeScreenshot(){
		// Waiting for the end of the frame lets ReadPixels copy the finished image, so this must
		// be run with StartCoroutine.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
    	int height = Screen.height;

     	Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24,false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		byte[] screenshot = tex.EncodeToPNG();
		Destroy(tex);
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot,"image");
		wwwForm.AddField("message","test share photo");
		
		FB.API("me/photos",Facebook.HttpMethod.POST,PostPhotoCallBack,wwwForm);
	}
	
	void PostPhotoCallBack(FBResult result){
		string res = result.Text;
		// Takes the id from the upload reply by cutting the first six characters, the quotes,
		// anything after the first comma and the braces: {"id":"123"} becomes 123, which is then
		// queried and kept in photoId.
		res = res.Substring(6);
		res = res.Replace("\"",string.Empty);
		res = res.Split(',')[0];
		res = res.Replace("}",string.Empty);
		
		photoId = res;
		
		FB.API(res,Facebook.HttpMethod.GET,GetPhotoInfoCallBack,new System.Collections.Generic.Dictionary<string,string>());
	}
	
	void GetPhotoInfoCallBack(FBResult result){
		string json = result.Text;
		
		string photoLink = string.Empty;
		
		// Each comma-separated piece containing "source" is cut from its tenth character and
		// stripped of quotes and backslashes, so "source":"a\/b" gives a/b; the last such piece
		// wins.
		string[] items = json.Split(',');
		for(int i = 0; i < items.Length; i++){
			if(items[i].Contains("source")){
				photoLink = items[i].Substring(9);
				photoLink = photoLink.Replace("\"",string.Empty);
				photoLink = photoLink.Replace("\\",string.Empty);
			}
		}
		
		if(fbFeedItem == null){
			fbFeedItem = new FBPostFeedItem();
		}
		// The entry links to the photo through the photoId saved in PostPhotoCallBack.
		FB.Feed(
			toId: fbFeedItem.feedToId,
			link: "https://www.facebook.com/photo.php?fbid=" + photoId,
			linkName: fbFeedItem.feedLinkName,
			linkCaption : fbFeedItem.feedLinkCaption,
			linkDescription: fbFeedItem.feedLinkDescription,
			picture: "https://images.gamestudio.example/share/thumbnail.jpg",
			mediaSource: fbFeedItem.feedMediaSource,
			actionName: fbFeedItem.feedActionName,
			actionLink: fbFeedItem.feedActionLink,
			reference: fbFeedItem.feedReference,
			callback: LogCallback
		);
	}
	
	void Callback(FBResult result){
		lastResponseTexture = null;
		
		// An error wins; otherwise a query naming /picture keeps the reply's texture and any other
		// query keeps its text.
		if(!string.IsNullOrEmpty(result.Error)){
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if(!ApiQuery.Contains("/picture")){
			lastResponse = "Success Response:\n" + result.Text;
		}
		else{
			lastResponseTexture = result.Texture;
			lastResponse = "Success Response:\n";
		}
	}
	
	public void CallFBAPI(string Api_Query){
		// Stored before the call because Callback reads it to choose between text and texture.
		ApiQuery = Api_Query;
		FB.API(ApiQuery,Facebook.HttpMethod.GET,Callback);
	}
	
	public IEnumerator GetUserProfilePhoto(Texture2D profilePic){
		if (FB.IsLoggedIn){
			// Runs only when logged in and passes the access token in the query; the downloaded
			// image is loaded into the caller's texture in place.
			string url = "https://graph.facebook.com/" + FB.UserId + "/picture";
			url += "?access_token=" + FB.AccessToken;
			WWW www = new WWW(url);
			yield return www;
			www.LoadImageIntoTexture(profilePic);
		}
	}
}
