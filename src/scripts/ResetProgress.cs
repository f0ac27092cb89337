/*
 * When the button is clicked, resets the saved step count and milestone progress to zero, saves
 * preferences and plays a clip.
 */
using UnityEngine;

public class ResetProgress : MonoBehaviour
{

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip clip;
    
    private int stepCount;
    private int milestoneProgress;

    public void OnClick() {
        stepCount = 0;
        milestoneProgress = 0;
        PlayerPrefs.SetInt("StepCount", stepCount);
        PlayerPrefs.SetInt("MilestoneProgress", milestoneProgress);
        PlayerPrefs.Save();
        audioSource.PlayOneShot(clip);
    }

}
