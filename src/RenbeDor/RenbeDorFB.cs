/*
 * Also holds DataManager, a lazily created wrapper around PlayerPrefs string and int storage, and
 * Utils, which provides big-endian byte packing, a millisecond clock, word wrapping for a GUIText
 * and a device description string. In RenbeDorFB, Login starts FB.Init when the SDK is not ready
 * and then builds the permission scope from FBUtilSettings. LoginCallback runs the action that
 * RunLoggedIn left waiting in nextAction.
 */
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;
using System;

namespace RenbeDor
{
	/// <summary>
	/// Facebook actions with the permissions that FBUtilSettings enables. An action that needs a
	/// signed-in user signs in first and runs once the login succeeds.
	/// </summary>
	public class RenbeDorFB
	{
		static RenbeDorFB _instance;
		public static RenbeDorFB Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new RenbeDorFB();
				}
				return _instance;
			}
		}
		
		// Runs once the login succeeds; null when nothing waits.
		private Action nextAction;
		
		public void Login()
		{
			// When the SDK is not ready, Login passes itself as the Init callback and returns, so
			// it runs again once FB.Init completes; nextAction stays set across that wait.
			if(!FB.IsInitialized)
			{
				FB.Init(Login);
				return;
			}
			// Each enabled permission adds a leading comma, and the string is trimmed once: with
			// all three switches on it becomes "publish_actions,user_friends,read_friendlists",
			// and with all off it is empty.
			string scope = string.Empty;
			if(FBUtilSettings.EnablePublishActions)
			{
				scope += ",publish_actions";
			}
			if(FBUtilSettings.EnableUserFriends)
			{
				scope += ",user_friends";
			}
			if(FBUtilSettings.EnableReadFriendList)
			{
				scope += ",read_friendlists";
			}
			FB.Login(scope.TrimStart(','), LoginCallback);
		}
		
		void LoginCallback(FBResult result)
		{
			// The waiting action is taken and cleared before the login check, so a failed or
			// cancelled login drops it instead of running it on a later login.
			Action action = nextAction;
			nextAction = null;
			if(FB.IsLoggedIn && action != null)
			{
				action();
			}
		}
		
		void RunLoggedIn(Action action)
		{
			if(FB.IsLoggedIn)
			{
				action();
			}
			else
			{
				// Only one action waits at a time: a second call made before the login finishes
				// replaces the first.
				nextAction = action;
				Login();
			}
		}
		
		public void ShareFB()
		{
			// Sharing adds an FBScript component to the RenbeDorMain object and does not go
			// through RunLoggedIn.
			RenbeDorMain.Instance.gameObject.AddComponent<FBScript>();
		}
		
		public void InviteFB()
		{
			RunLoggedIn(delegate()
			{
				// Results go only to LogCallback, so callers hear nothing about success or
				// failure.
				FB.AppRequest(FBUtilSettings.FriendSelectorMessage, null, string.Empty, null, null, FBUtilSettings.FriendSelectorTitle, LogCallback);
			});
		}
		
		public void PostFeed(string message, string name, string description, string link, string picture)
		{
			RunLoggedIn(delegate()
			{
				// The message argument becomes the link caption, and name becomes the link name.
				FB.Feed(link: link, linkName: name, linkCaption: message, linkDescription: description, picture: picture, callback: LogCallback);
			});
		}
		
		/// <summary>
		/// Posts the picture as a PNG with the message to the user's photos, as FBUtil.MakeScreenshot does.
		/// </summary>
		public void ShareScreenShot(string message, Texture2D picture)
		{
			RunLoggedIn(delegate()
			{
				WWWForm wwwForm = new WWWForm();
				// EncodeToPNG runs only when the action runs, which may come after a login, so the
				// texture must still exist and be readable then.
				wwwForm.AddBinaryData("image", picture.EncodeToPNG(), "image");
				wwwForm.AddField("message", message);
				FB.API("me/photos", HttpMethod.POST, LogCallback, wwwForm);
			});
		}
		
		void LogCallback(FBResult result)
		{
			// Only errors are logged; a successful result is ignored.
			if(!string.IsNullOrEmpty(result.Error))
			{
				Debug.Log(result.Error);
			}
		}
	}
	
	public class DataManager
	{
		static DataManager _instance;
		public static DataManager Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new DataManager();
				}
				return _instance;
			}
		}
	
		public void SaveString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}
	
		public void SaveInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}
	
		/// <summary>
		/// For a missing key PlayerPrefs returns its defaults, 0 here and an empty string in
		/// GetString.
		/// </summary>
		public int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}
		public string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}
	}
	public class Utils
	{ 
		public static long getLong(byte a0, byte a1, byte a2, byte a3, byte a4, byte a5, byte a6, byte a7)
	    { 
	        // Packs the bytes big-endian with a0 as the most significant byte: 0,0,0,0,0,0,1,2
	        // gives 258.
	        return ((long)a0 << 56) | ((long)a1 << 48) | ((long)a2 << 40) | ((long)a3 << 32)
	             | ((long)a4 << 24) | ((long)a5 << 16) | ((long)a6 << 8) | a7; 
	    }   
	
	    public static int getInt(byte a0, byte a1, byte a2, byte a3)
	    { 
	        // Bytes are unsigned, so an a0 of 0x80 or more sets the sign bit: 0x80,0,0,0 gives
	        // int.MinValue.
	        return (a0 << 24) | (a1 << 16) | (a2 << 8) | a3;
	    } 
	
	    public static short getShort(byte a0, byte a1)
	    { 
	        // The cast to short wraps values above 32767: 0xFF,0xFF gives -1.
	        return (short)((a0 << 8) | a1); 
	    } 
	
	    public static byte[] toBytes(int a)
	    { 
	        int l = 4; 
	        byte[] b = new byte[l]; 
	        for (int i = 0; i < l; i++) { 
	            // Writes the most significant byte first, the inverse of getInt: 258 becomes
	            // 0,0,1,2.
	            b[i] = (byte) ((a >> (8 * (l - 1 - i))) & 0xFF);
	        } 
	        return b; 
	    } 
	
	    public static byte[] toBytes(long a)
	    { 
	        int l = 8; 
	        byte[] b = new byte[l]; 
	        for (int i = 0; i < l; i++) { 
	            b[i] = (byte) ((a >> (8 * (l - 1 - i))) & 0xFF);
	        } 
	        return b; 
	    } 
	
	    public static byte[] toBytes(short a)
	    { 
	        int l = 2; 
	        byte[] b = new byte[l]; 
	        for (int i = 0; i < l; i++) { 
	            b[i] = (byte) ((a >> (8 * (l - 1 - i))) & 0xFF);
	        } 
	        return b; 
	    }
	     public static byte[] toBytes(string str) {
	
	        // The result is a two-byte big-endian length followed by the UTF-8 bytes, and the
	        // length counts bytes, not characters: "hi" becomes 0,2,0x68,0x69.
	        byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
	
	        byte[] result = new byte[data.Length + 2];
	
	        byte[] length = toBytes((short) data.Length);
	
	        result[0] = length[0];
	
	        result[1] = length[1];
	
	        for (int i = 0; i < data.Length; i++) {
	
	            result[2 + i] = data[i];
	
	        }
	
	        return result;
	
	    }
	    
	    public static long getCurTime()
	    {
	    	// Local wall-clock milliseconds counted from DateTime.MinValue, not from the Unix
	    	// epoch.
	    	return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond;
		} 
		
		public static void DrawText(GameObject textObject, Vector3 position, int width)
		{
			GUIText textVariables = textObject.GetComponent<GUIText>();
			string[] wordArray = textVariables.text.Split(' ');
			string wordAddString = "";
			Rect textSize = new Rect();
			// Greedy wrap: each word is appended with a trailing space and the text is measured
			// with GetScreenRect; if it is wider than width, the word goes after a newline
			// instead. Splitting on single spaces turns doubled spaces into empty words, and each
			// still adds a space.
			for (int i = 0; i < wordArray.Length; i++)
			{
				textVariables.text = wordAddString + wordArray[i].Trim() + " ";
				textSize = textVariables.GetScreenRect();
				if ( textSize.width > width)
				{
					wordAddString = wordAddString + "\n" + wordArray[i].Trim() + " ";
				} else
				{
					wordAddString = textVariables.text;
				}
			}
			textVariables.text = wordAddString;
			textObject.transform.position = position;
		}
		/// <summary>
		/// Same format as RenbeDorContext.deviceInfo.
		/// </summary>
		public static string GetSystemInfo()
		{
			return string.Format("deviceModel:{0}, deviceName:{1}, deviceType:{2}, operatingSystem:{3}, systemMemorySize:{4}",
		                                         SystemInfo.deviceModel, SystemInfo.deviceName, SystemInfo.deviceType, SystemInfo.operatingSystem, SystemInfo.systemMemorySize);
		}
	};
}
