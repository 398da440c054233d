/*
 * Base component for Facebook result listeners: every callback for login, wall post, invite,
 * screenshot post and avatar fetch is a virtual no-op, so a subclass overrides only the outcomes
 * it handles.
 */
using UnityEngine;

public abstract class IFBUtil : MonoBehaviour
{
	protected IFBUtil ()
	{
	}

	public virtual void OnLoginSuccess ()
	{
	}

	public virtual void OnLoginFailed (string errorMessage)
	{
	}

	public virtual void OnPostWallSuccess ()
	{
	}

	public virtual void OnPostWallFailed (string errorMessage)
	{
	}

	public virtual void OnInviteFriendSuccess ()
	{
	}

	public virtual void OnInviteFriendFailed (string errorMessage)
	{
	}

	public virtual void OnPostScreenShotSuccess ()
	{
	}

	public virtual void OnPostScreenShotFailed (string errorMessage)
	{
	}

	public virtual void OnGetUserAvatarComplete (Texture2D avatar)
	{
	}

	public virtual void OnGetUserAvatarFailed (string errorMessage)
	{
	}
}
