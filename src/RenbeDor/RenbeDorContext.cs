using UnityEngine;
using System.Collections;


namespace RenbeDor
{
	/// <summary>
	/// Static state shared across scenes. RenbeDorMain fills in appId, imei, deviceInfo and the
	/// screen size at run time.
	/// </summary>
	public class RenbeDorContext
	{
		public static int appId = 3;
		public static int version = 11;
		public static string username = string.Empty;
		public static string password = string.Empty;
		public static string fullname = string.Empty;
		public const int TYPE_LOGIN_IMEI = 0;
		public const int TYPE_LOGIN_FB = 1;
		/// <summary>
		/// Holds one of the TYPE_LOGIN constants and starts as device login.
		/// </summary>
		public static int type = TYPE_LOGIN_IMEI;
		public static string country = string.Empty;
		public static ArrayList listMI = new ArrayList();
		public static int showNewGameOnQuit = 0;
		public static string url_quit_game_image = string.Empty;
		public static string url_quit_game_download = string.Empty;
		public static string imei;
		public static string deviceInfo;
		public static int screenWidth;
		public static int screenHeight;
	}
}
