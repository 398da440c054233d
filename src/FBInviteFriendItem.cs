/*
 * Holds the message and title that FBUtil sends with a friend invite.
 */
using UnityEngine;

public class FBInviteFriendItem {
	public string message;
	public string title;
	
	public FBInviteFriendItem(string message, string title){
		this.message = message;
		this.title = title;
	}
}
