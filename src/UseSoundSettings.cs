using UnityEngine;

public class UseSoundSettings : MonoBehaviour
{
    void Start()
    {
        UpdateListener();
    }

    // On start, and whenever the user adjusts a volume setting, we'll 
    // update all the volume settings.
    void UpdateListener()
    {
        // If the sound is off, just mute everything.
        if (SettingsManager.SoundDisabled)
        {
            AudioListener.volume = 0f;
        }
        // Otherwise make it so that sound is on!
        else
        {
            AudioListener.volume = 1f;
        }
    }

    // For now we have no way of checking if the user has changed the sound settings while
    // we're playing the game.  So just for simplicity sake, we'll always call UpdateListener 
    // every frame so the sound settings will always be up to date.
    void Update()
    {
        UpdateListener();
    }
}
