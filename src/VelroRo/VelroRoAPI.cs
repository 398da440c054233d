/*
 * Static wrappers forward calls to two Android Java classes through Unity's JNI bridge and return
 * their results as C# values. Both Java class handles are created by static field initializers
 * when the type is first used, so every wrapper depends on those classes being loadable. Some
 * wrappers also pass the current Unity activity, fetched from UnityPlayer, as an argument.
 */
using UnityEngine;
using System;

namespace VelroRo
{
	public class VelroRoAPI {

		public static AndroidJavaClass VELRORO_API_JAVA_CLASS = new AndroidJavaClass("vn.com.velroro.android.plugin.VelroRoAPI");
		public static AndroidJavaClass DOWNLOADER_JAVA_CLASS = new AndroidJavaClass("vn.com.velroro.android.utils.Downloader");

        public static bool isDebugLog()
        {
            return VELRORO_API_JAVA_CLASS.CallStatic<bool>("isDebugLog");
        }

        public static void enableDebugLogging(bool enabled)
        {
            VELRORO_API_JAVA_CLASS.CallStatic("enableDebugLogging", enabled);
        }

        public static void enableDebugLogging(bool enabled, string tag)
        {
            // Both arguments go in one object array, which CallStatic's params parameter takes as
            // the full argument list.
            VELRORO_API_JAVA_CLASS.CallStatic("enableDebugLogging", new object[] { enabled, tag});
        }

		public static void openApk(string path){
			DOWNLOADER_JAVA_CLASS.CallStatic("openApk", new object[] { path});
		}

		public static int getVersionCode(){
			return VELRORO_API_JAVA_CLASS.CallStatic<int>("getVersionCode");
		}

        public static bool isGooglePlayServicesAvailable()
        {
        	return VELRORO_API_JAVA_CLASS.CallStatic<bool>("isGooglePlayServicesAvailable", true, true);
        }

        public static string getApplicationName()
        {
			// The current activity is looked up again on every call rather than cached.
			return VELRORO_API_JAVA_CLASS.CallStatic<string>("getApplicationName", new object[] { CurrentActivity() });
		}

        public static int getLanguage()
        {
			string lang = VELRORO_API_JAVA_CLASS.CallStatic<string>("getLanguage");
			// Maps the Java language string to an index: a value starting with "vi" gives 1, and
			// null or anything else gives 0, so "en" returns 0.
			if (lang != null && lang.StartsWith("vi")){
				return 1;
			}
			return 0;
		}

		public static string getDeviceId(){
			return SystemInfo.deviceUniqueIdentifier;
		}

		// Send message
        public static void compose(string phoneNo, string text) {
        	Debug.Log("send sms: " + text + " | to: " + phoneNo);
			VELRORO_API_JAVA_CLASS.CallStatic("composeMessage", phoneNo, text);
        }
		
		public static void toast(string text){
			Debug.Log("toast : " + text);
			VELRORO_API_JAVA_CLASS.CallStatic("toast", text);
		}
		
		public static void toastLong(string text){
			Debug.Log("toast : " + text);
			VELRORO_API_JAVA_CLASS.CallStatic("toastLong", text);
		}
		
		public static AndroidJavaObject CurrentActivity() {
			// Reads UnityPlayer's static currentActivity field on each call, giving a wrapper for
			// the activity hosting the player.
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			return currentActivity;
		}

		private static void CallStatic(string methodName, params object[] args) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaClass pluginClass = new AndroidJavaClass("vn.com.velroro.android.plugin.VelroRoAPI");
			pluginClass.CallStatic(methodName,currentActivity,args);
		}


	}

}
