/*
 * Colours the milestone icons by the saved milestone progress when the object wakes. The first N
 * icons, where N is read from preferences, get a white image and label; the rest get a black
 * image.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class MilestoneTracker : MonoBehaviour

{

    private Color lockedColor = new Color(0f, 0f, 0f);
    private Color unlockedColor = new Color(1f, 1f, 1f);

    [SerializeField] private List <GameObject> milestoneIcons = new List <GameObject>();

    private int milestoneProgress;

    void Awake()

    {
        
        int i = 0;

        milestoneProgress = PlayerPrefs.GetInt("MilestoneProgress");

        foreach (GameObject icon in milestoneIcons)
        {
            if (i < milestoneProgress)
            {
                icon.GetComponent<UnityEngine.UI.Image>().color = unlockedColor;
                icon.GetComponentInChildren<TextMeshProUGUI>().color = unlockedColor;
                // The counter only advances on unlocked icons, so once it reaches the saved
                // progress every later icon stays locked.
                i++;
            }
            else
            {
                icon.GetComponent<UnityEngine.UI.Image>().color = lockedColor;
            }
        }

    }

}
