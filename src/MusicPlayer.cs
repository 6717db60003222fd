/*
 * Keeps one music player alive across scene loads. A later copy destroys itself in Awake, and
 * StartMusic and StopMusic only act when the play state actually changes.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
    public static MusicPlayer instance;
    public AudioSource audioSource;
    
    void Awake() {
        if (instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
            // The return keeps a doomed duplicate from being marked DontDestroyOnLoad.
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    
    private void Start() {
        StartMusic();
    }
    
    public void StopMusic() {
        if (audioSource.isPlaying) {
            audioSource.Stop();
        }
    }
    
    public void StartMusic() {
        if (!audioSource.isPlaying) {
            audioSource.Play();
        }
    }
}
