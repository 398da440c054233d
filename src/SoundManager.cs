using UnityEngine;

/// <summary>
/// Plays the game's sounds. Both calls stay silent while PlayerPrefs "State Sound" is 1 (set by
/// ControlGame.ChangeSound for off); a missing clip or source plays nothing.
/// </summary>
public static class SoundManager
{
    public static void PlaySound(AudioClip clip)
    {
        if (PlayerPrefs.GetInt("State Sound") == 1 || clip == null)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(clip, Vector3.zero);
    }

    public static void PlaySound(AudioSource source)
    {
        if (PlayerPrefs.GetInt("State Sound") == 1 || source == null)
        {
            return;
        }
        source.Play();
    }
}
