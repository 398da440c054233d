/*
 * Holds the Facebook login permission switches, the friend invite texts and the feed link fields
 * as a serialized settings asset, and exposes each one through a static read-only property. Every
 * property goes through Instance, which on first use loads the asset named by
 * FBUtilSettingsAssetName from a Resources folder and caches it. When no such asset exists, an
 * in-memory instance holding the field defaults shown here is used instead. RenbeDorFB reads the
 * three Enable switches to build its login scope, and the friend selector texts for invites.
 */
using UnityEngine;

/// <summary>
/// Facebook settings.
/// </summary>
public class FBUtilSettings : ScriptableObject {
    // Constants
    private const string FBUtilSettingsAssetName = "FBUtilsSettings";
    private const string FBUtilSettingsPath = "RenbeDor/Facebook/Resources";
    private const string FBUtilSettingsAssetExtension = ".asset";

    // Singleton instance
    private static FBUtilSettings instance;

    // Facebook options
    [SerializeField] private bool enablePublishActions = true;
    /// <summary>
    /// With the switch above, each of these three switches adds its permission to the scope that
    /// RenbeDorFB.Login requests when it is true; all default to true.
    /// </summary>
    [SerializeField] private bool enableUserFriends = true;
    [SerializeField] private bool enableReadFriendList = true;
    /// <summary>
    /// RenbeDorFB.InviteFB passes the title and the message to FB.AppRequest.
    /// </summary>
    [SerializeField] private string friendSelectorTitle = "You have to write your invite title here";
    [SerializeField] private string friendSelectorMessage = "You have to write your invite message here";
    [SerializeField] private string friendSelectorMax = "Clear this text or You have to write max friend you want to invite here";
    
    /// <summary>
    /// The feed fields are public, so code can change them as well; the static properties below
    /// return whatever the cached instance holds at the time of the call.
    /// </summary>
    [SerializeField] public string feedLink = "Clear this text or You have to Fill URL of link attach to this feed here";
    [SerializeField] public string feedLinkName = "Clear this text or You have to write here";
    [SerializeField] public string feedLinkCaption = "Clear this text or You have to write here";
    [SerializeField] public string feedPicture = "Clear this text or You have to Fill URL of picture attach to this feed here";
    
    public static FBUtilSettings Instance {
        get {
            if (instance == null) {
                // Resources.Load returns null when no asset has this name, and the as cast gives
                // null for an asset of another type; both cases fall through to CreateInstance.
                instance = Resources.Load(FBUtilSettingsAssetName) as FBUtilSettings;
                if (instance == null) {
                    // A created instance is not saved as an asset, so it carries only the
                    // initializer defaults for this session.
                    instance = ScriptableObject.CreateInstance<FBUtilSettings>();
                }
            }
            return instance;
        }
    }

    public static string FriendSelectorTitle {
        get { return Instance.friendSelectorTitle; }
    }

    public static string FriendSelectorMessage {
        get { return Instance.friendSelectorMessage;}
    }

    public static string FriendSelectorMax {
        get { return Instance.friendSelectorMax;}
    }
    
    public static string FeedLink {
        get { return Instance.feedLink; }
    }
    
    public static string FeedLinkName {
        get { return Instance.feedLinkName; }
    }
    
    public static string FeedLinkCaption {
		get { return Instance.feedLinkCaption; }
    }
    
    public static string FeedPicture {
        get { return Instance.feedPicture; }
    }

    public static bool EnablePublishActions {
        get { return Instance.enablePublishActions; }
    }
    
    public static bool EnableUserFriends {
        get { return Instance.enableUserFriends; }
    }
    
    public static bool EnableReadFriendList {
        get { return Instance.enableReadFriendList; }
    }
}
