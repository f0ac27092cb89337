/*
 * Plays the opening clip once when the object wakes, unless the saved Muted preference is nonzero.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip openAudio;
    
    private int muted;

    void Awake() {

      muted = PlayerPrefs.GetInt("Muted");

      if (muted == 0) {
        audioSource.PlayOneShot(openAudio);
      }

    }

}
