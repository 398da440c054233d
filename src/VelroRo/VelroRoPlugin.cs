using UnityEngine;

namespace VelroRo
{
	public class VelroRoPlugin : MonoBehaviour {

		private static VelroRoPlugin _plugin;

		/// <summary>
		/// The static constructor creates the single plugin object the first time the type is used.
		/// </summary>
		static VelroRoPlugin()
		{
			_plugin = new GameObject("VelroRoPlugin").AddComponent(typeof(VelroRoPlugin)) as VelroRoPlugin;
		}

		void Awake() {
			// The object ends up named by the full type name, "VelroRo.VelroRoPlugin".
			gameObject.name = GetType().ToString();
			DontDestroyOnLoad(this);
		}

		void Start () {
		}

		void Update () {
		}

		void OnDownloadFileComplete(string resultCode){
			Debug.Log ("OnDownloadFileComplete----" + resultCode);
		}
	}

}
