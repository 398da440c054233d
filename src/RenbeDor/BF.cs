/*
 * Static entry points that forward to the RenbeDorMain component and the RenbeDorFB singleton, so
 * callers need no instance; reaching RenbeDorMain.Instance creates its host object when none
 * exists.
 */
using UnityEngine;

namespace RenbeDor
{
	public class BF
	{
		public delegate void InitComplete();
		
		public static void Init(InitComplete OnInitComplete)
		{
			RenbeDorMain.Instance.Init();
			// The callback runs synchronously, right after Init returns.
			OnInitComplete();
		}

		public static void RequestFullAds()
		{
		}

		public static void RequestTopup()
		{
		}

		public static void ShowMessage(string title, string message, string url_download)
		{
			RenbeDorMain.Instance.ShowMessage(title, message, url_download);
		}
		
		public static void LoginFB()
		{
			RenbeDorFB.Instance.Login();
		}
		
		public static void ShareFB()
		{
			RenbeDorFB.Instance.ShareFB();
		}
		
		public static void InviteFB()
		{
			RenbeDorFB.Instance.InviteFB();
		}
		
		public static void FBPostFeed(string message, string name, string description, string link, string picture)
		{
			RenbeDorFB.Instance.PostFeed(message, name, description, link, picture);
		}
		
		public static void ShowNotification(float time, string text)
		{
			Debug.Log(text);
			// Each call adds a new BFNotification component to the RenbeDorMain object.
			RenbeDorMain.Instance.gameObject.AddComponent<BFNotification>().SetParameters(time, text);
		}
	}
}
