/*
 * Keeps the Muted preference in step with a toggle. On wake, a saved 1 turns the toggle on, and
 * after each frame the toggle's state is written back as 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mute : MonoBehaviour
{

    private int muted;

    [SerializeField] private Toggle toggle;

    public void OnToggle() {
        
    }
    
    public void LateUpdate () {

        if (toggle.isOn) {
            muted = 1;
            PlayerPrefs.SetInt("Muted", muted);
            PlayerPrefs.Save();
        }

        else if (!toggle.isOn) {
            muted = 0;
            PlayerPrefs.SetInt("Muted", muted);
            PlayerPrefs.Save();
        }

    }

    private void Awake() {
        muted = PlayerPrefs.GetInt("Muted");

        if (muted == 1) {
            toggle.isOn = true;
        }

    }
    
}
