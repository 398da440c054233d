using System.Collections;
using UnityEngine;

/// <summary>
/// Shows and hides dialogs; an open dialog pauses the game through GameContext.isPause.
/// </summary>
public class GameUtil
{
    private static GameUtil mInstance = null;

    public static GameUtil Instance()
    {
        if (mInstance == null)
        {
            mInstance = new GameUtil();
        }
        return mInstance;
    }

    public void ShowDialog(GameObject dialog)
    {
        dialog.SetActive(true);
        GameContext.isPause = true;
    }

    /// <summary>
    /// Run as a coroutine by the caller.
    /// </summary>
    public IEnumerator HideDialog(GameObject dialog)
    {
        dialog.SetActive(false);
        GameContext.isPause = false;
        yield break;
    }
}
