/*
 * Links a slider to the saved music volume that StepCounter reads. On wake, if the saved Threshold
 * is below 0.5, as when it is unset, the volume resets to 1 and is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Volume : MonoBehaviour
{

    private float volume;

    [SerializeField] private Slider volumeSlider;

    public void SetVolume () {
        volume = volumeSlider.value;
        PlayerPrefs.SetFloat("Volume", volume);
        PlayerPrefs.Save();
    }

    private void Awake() {

        if (PlayerPrefs.GetFloat("Threshold") >= 0.5f) {
            volume = PlayerPrefs.GetFloat("Volume");
        }

        else if (PlayerPrefs.GetFloat("Threshold") < 0.5f) {
            volume = 1f;
            PlayerPrefs.SetFloat("Volume", volume);
            PlayerPrefs.Save();
        }

        volumeSlider.value = volume;

    }

}
