/*
 * Counts steps from the accelerometer, tracks progress toward a fixed ladder of milestone step
 * totals, and shows a timed celebration when one is passed. Start loads the saved count, progress,
 * mute, volume and threshold and fills the milestone table. FixedUpdate detects steps and advances
 * milestones, and LateUpdate draws the progress bar and remaining-step text. OnDisable writes the
 * count and progress back.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Collections.Generic;

public class StepCounter : MonoBehaviour
{

    /// <summary>
    /// Step totals per milestone, filled in Start; milestoneProgress indexes the next one to reach.
    /// </summary>
    private readonly long[] milestones = new long[13];
    private Vector3 previousAcceleration;
    private Coroutine milestoneTimer;
    /// <summary>
    /// Makes one spike over the threshold count once; it is cleared when the change drops to the
    /// threshold or below.
    /// </summary>
    private bool stepCounted;
    private int milestoneProgress;
    private int muted;
    private float elapsedTimerTime;
    private float musicVolume;
    

    [SerializeField] private GameObject stepCountUI;
    [SerializeField] private GameObject milestoneComplete;
    [SerializeField] private GameObject progressBar;
    [SerializeField] private GameObject progressText;
    [SerializeField] private GameObject milestoneText;
    [SerializeField] private List <Sprite> milestoneImages = new List<Sprite>();
    [SerializeField] private List <AudioClip> milestoneJingles = new List<AudioClip>();
    [SerializeField] private float timerTime;
    [SerializeField] private Animator animator;
    [SerializeField] private AudioClip menuSound;
    [SerializeField] private AudioSource audioSource;

    public float stepThreshold;
    public int stepCount;

    void Start() {

        LoadStepCount();

        // A threshold under 0.5, such as the 0 read when none was saved, falls back to 1.5 with
        // full music volume.
        if (PlayerPrefs.GetFloat("Threshold") < 0.5f) {
            stepThreshold = 1.5f;
            musicVolume = 1f;
        }

        // Seeds the baseline so the first tick compares against a real reading.
        previousAcceleration = Input.acceleration;

        animator.SetTrigger("Wave");

        milestoneComplete.SetActive(false);

        if (muted == 1) {
            Camera.main.GetComponent<AudioSource>().enabled = false;
        }

        milestones[0] = 100;
        milestones[1] = 500;
        milestones[2] = 1000;
        milestones[3] = 2000;
        milestones[4] = 3000;
        milestones[5] = 4000;
        milestones[6] = 5000;
        milestones[7] = 10000;
        milestones[8] = 50000;
        milestones[9] = 100000;
        milestones[10] = 1664756;
        milestones[11] = 58164030;
        milestones[12] = 214323596991;

        if (muted == 0) {
            audioSource.PlayOneShot(menuSound);
            Camera.main.GetComponent<AudioSource>().volume = musicVolume;
        }

    }

    void FixedUpdate () {

        Vector3 currentAcceleration = Input.acceleration;
        // Detection uses the change between consecutive readings; e.g. going from (0,-1,0) to
        // (0,-2.6,0) gives 1.6, over the default 1.5.
        float currentMagnitude = (currentAcceleration - previousAcceleration).magnitude;
        

        // && binds tighter than ||, so pressing W counts a step even while stepCounted is set.
        if (currentMagnitude > stepThreshold && !stepCounted || Input.GetKeyDown("w")) {
            stepCount ++;
            animator.SetFloat("Speed", 1);
            Debug.Log("Step Count: " + stepCount.ToString());
            stepCounted = true;
        }

        else if (currentMagnitude <= stepThreshold) {
            stepCounted = false;
            animator.SetFloat("Speed", 0);

        }

        previousAcceleration = currentAcceleration;

        if (stepCountUI != null) {
            stepCountUI.GetComponent<TextMeshProUGUI>().text = "Step Count: " + stepCount.ToString();
        }
        
        // At most one milestone advances per tick; a count past several catches up one per tick.
        if (stepCount >= milestones[milestoneProgress]) {
            milestoneProgress ++;
            milestoneComplete.SetActive(true);
            // A new milestone restarts the full display period instead of inheriting the old one.
            if (milestoneTimer != null) {
                StopCoroutine(milestoneTimer);}
            elapsedTimerTime = 0;
            milestoneTimer = StartCoroutine(MilestoneTimer());
            MilestoneCelebration();
        }


    }

    void LateUpdate () {

        // Total steps over the current target sets the bar's x scale; e.g. 250 toward 500 gives
        // 0.5.
        float progress = (float)stepCount / milestones[milestoneProgress];
        Vector3 progressScale = new Vector3(progress, 1, 1);
        progressBar.transform.localScale = progressScale;

        if (milestones[milestoneProgress] - stepCount == 1) {
            progressText.GetComponent<TextMeshProUGUI>().text = "1 step until the next milestone";
        }

        else {
            progressText.GetComponent<TextMeshProUGUI>().text = (milestones[milestoneProgress] - stepCount).ToString() + " steps until the next milestone";
        }

    }

    /// <summary>
    /// Adds frame time each frame until timerTime is reached, then hides the panel and clears its
    /// text.
    /// </summary>
    IEnumerator MilestoneTimer () {
        while (timerTime > elapsedTimerTime) {
            elapsedTimerTime += Time.deltaTime;
            yield return null;
        }

        milestoneComplete.SetActive(false);
        milestoneText.GetComponent<TextMeshProUGUI>().text = "";
    }

    void MilestoneCelebration () {
        // Runs after the increment, so progress 1, from passing 100 steps, selects image 0.
        milestoneComplete.GetComponent<UnityEngine.UI.Image>().sprite = milestoneImages[milestoneProgress-1];

        if (muted == 0) {
            // Random.Range with int bounds excludes the maximum, so any listed jingle can play.
            AudioClip milestoneJingle = milestoneJingles[UnityEngine.Random.Range(0, milestoneJingles.Count)];
            audioSource.PlayOneShot(milestoneJingle);
        }

        if (milestoneProgress == 1) {
            milestoneText.GetComponent<TextMeshProUGUI>().text = "Congratulations!!!\nYou have reached the 1st milestone!";
        }

        else if (milestoneProgress == 2) {
            milestoneText.GetComponent<TextMeshProUGUI>().text = "Congratulations!!!\nYou have reached the 2nd milestone!";
        }

        else if (milestoneProgress == 3) {
            milestoneText.GetComponent<TextMeshProUGUI>().text = "Congratulations!!!\nYou have reached the 3rd milestone!";
        }

        else {
            milestoneText.GetComponent<TextMeshProUGUI>().text = "Congratulations!!!\nYou have reached the " + milestoneProgress.ToString() + "th milestone!";
        }

    }

    private void OnDisable() {
        // Progress is saved only here, including when the scene unloads.
        SaveStepCount();
    }

    private void SaveStepCount() {  
        PlayerPrefs.SetInt("StepCount", stepCount);
        PlayerPrefs.SetInt("MilestoneProgress", milestoneProgress);
        PlayerPrefs.Save();
    }

    void LoadStepCount() {
        // Missing keys read as 0, so a first run starts with zero steps and unmuted.
        stepCount = PlayerPrefs.GetInt("StepCount");
        milestoneProgress = PlayerPrefs.GetInt("MilestoneProgress");
        muted = PlayerPrefs.GetInt("Muted");
        musicVolume = PlayerPrefs.GetFloat("Volume");
        stepThreshold = PlayerPrefs.GetFloat("Threshold");
    }
}
