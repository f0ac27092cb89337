/*
 * Links a slider to the saved step threshold. Slider changes are stored under Threshold. On wake,
 * a saved value below 0.5, including a missing one, shows 1.5 instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sensitivity : MonoBehaviour
{

    private float threshold;

    [SerializeField] private Slider sensitivitySlider;

    public void SetSensitivity () {
        threshold = sensitivitySlider.value;
        PlayerPrefs.SetFloat("Threshold", threshold);
        PlayerPrefs.Save();
    }

    private void Awake() {

        if (PlayerPrefs.GetFloat("Threshold") >= 0.5f) {
            threshold = PlayerPrefs.GetFloat("Threshold");
        }

        else if (PlayerPrefs.GetFloat("Threshold") < 0.5f) {
            threshold = 1.5f;
        }

        sensitivitySlider.value = threshold;

    }

}
