/*
 * Persistent host component: Instance finds it or creates it, and the other classes add their
 * panels, notifications and share components to its GameObject. On Awake it copies the game id
 * from RenbeDorSettings and reports app activation to Facebook, initializing the SDK first when
 * needed, and it reports activation again on every resume. Start records the device id, device
 * description and screen size in RenbeDorContext and computes ratio.
 */
using RenbeDor;
using UnityEngine;
using Facebook;

public class RenbeDorMain : MonoBehaviour
{
	private static RenbeDorMain _instance;
	private string serverIP;
	private int serverPort;
	public static float ratio = 0;
	

	public static RenbeDorMain Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<RenbeDorMain>();
				if (_instance == null)
				{
					GameObject renbeDorObject = new GameObject("[RenbeDorMain]");
					_instance = renbeDorObject.AddComponent<RenbeDorMain>();
					// Only an object created here is kept across scene loads; one found in the
					// scene is not marked.
					DontDestroyOnLoad(renbeDorObject);
				}
			}
			return _instance;
		}
	}  
	void Awake()
	{
		RenbeDorContext.appId = RenbeDorSettings.GameId;		
		if (FB.IsInitialized) {
			FB.ActivateApp();
		}
		else {
			FB.Init(delegate () {
				FB.ActivateApp();
			});
		}
		print("active facebook");
	}	
	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			if (FB.IsInitialized) {
				FB.ActivateApp();
			}
			else {
				FB.Init(() => {
					FB.ActivateApp();
				});
			}
		}
	}
	static InitDelegate cc;
	private void OnInitComplete() {
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}
	static InitDelegate cd;
	private void OnHideUnity(bool isGameShown) {
		Debug.Log("Is game showing? ");
	}
	void Start()
	{
		// Compares the screen aspect with 640 by 960: a 640x960 screen gives 1, and 1280x960 gives
		// 1280*960/(960*640) = 2.
		ratio = (float)Screen.width * 960 / ((float)Screen.height * 640);
		RenbeDorContext.imei = SystemInfo.deviceUniqueIdentifier;
		RenbeDorContext.deviceInfo = string.Format("deviceModel:{0}, deviceName:{1}, deviceType:{2}, operatingSystem:{3}, systemMemorySize:{4}",
		                                         SystemInfo.deviceModel, SystemInfo.deviceName, SystemInfo.deviceType, SystemInfo.operatingSystem, SystemInfo.systemMemorySize);
		RenbeDorContext.screenWidth = Screen.width;
		RenbeDorContext.screenHeight = Screen.height;
	}

	public void Init()
	{
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (RenbeDorContext.showNewGameOnQuit == 1)
			{
			}
		}
	}

	public void Quit()
	{
		Application.Quit();
	}

	public void ShowFullAds(string url_image, string url_download)
	{
		PanelFullAds panelFullAds = gameObject.AddComponent<PanelFullAds>();
		panelFullAds.SetParams(url_image, url_download);
	}
	

	public void ShowMessage(string title, string message, string url_download)
	{
		PanelPopupMessage panelPopupMessage = gameObject.AddComponent<PanelPopupMessage>();
		panelPopupMessage.SetParams(title, message, url_download);
	}

	public void HideMiniAds()
	{
		gameObject.GetComponent<PanelMiniAds>().DestroySelf();
	}

	
}
