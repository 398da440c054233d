/*
 * Bundles the fields FBUtil passes to FB.Feed for a wall post; each starts as fixed link text or
 * an empty string and can be set before posting.
 */
using UnityEngine;

public class FBPostFeedItem {
	public string feedToId = string.Empty;
	public string feedLink = "http://gamestudio.example";
	public string feedLinkName = "Tank 1990";
	public string feedLinkCaption = "http://gamestudio.example";
	public string feedLinkDescription = "Tank 1990 is coming soon";
	public string feedPicture = string.Empty;
	public string feedMediaSource = string.Empty;
	public string feedActionName = string.Empty;
	public string feedActionLink = string.Empty;
	public string feedReference = string.Empty;
}
