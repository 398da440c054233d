using UnityEngine;

/// <summary>
/// Game settings.
/// </summary>
public class RenbeDorSettings : ScriptableObject
{
    // Constants
    private const string settingsAssetName = "RenbeDorSettings";
    
    private const string settingsPath = "RenbeDor/Resources";
    private const string settingsAssetExtension = ".asset";

    // Singleton instance
    private static RenbeDorSettings instance;
    
    [SerializeField] private int serverPort;
    [SerializeField] private int gameId;
    [SerializeField] private string serverIp = string.Empty;
    [SerializeField] private string inapp_publish_key = string.Empty;
    public static RenbeDorSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load(settingsAssetName) as RenbeDorSettings;
                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<RenbeDorSettings>();
                }
            }

            return instance;
        }
    }

	
	public static string InappPublishKey
	{
		get { return Instance.inapp_publish_key; }
	}

	public static int ServerPort
	{
		get { return Instance.serverPort; }
	}

	public static string ServerIP
	{
		get { return Instance.serverIp; }
	}

	public static int GameId
	{
		get { return Instance.gameId; }
	}
    

    private static void DirtyEditor()
    {
#if UNITY_EDITOR
        if (!Application.isPlaying)
        {
            UnityEditor.EditorUtility.SetDirty(Instance);
        }
#endif
    }
}
