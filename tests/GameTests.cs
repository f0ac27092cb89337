/*
 * Drives the example program end to end: each test seeds saved steps and milestones, feeds
 * commands to Program.Main through the console and checks the printed screens. PlayerPrefs and
 * Input are statics that outlast a test, so Run resets them first. Output is split on blank lines,
 * so screen k holds what command k's frames printed followed by its object lines, and screen 0
 * also holds whatever Game printed while loading.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    // Runs the game from the steps and milestones given: what it printed up to each command's screen.
    static string[] Run(string commands, int steps = 0, int reached = 0) {
        // Clears the values held in memory, so keys saved by an earlier test or read from the file
        // don't reach this run.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("StepCount", steps);
        PlayerPrefs.SetInt("MilestoneProgress", reached);
        // Zero, so a previous test's last reading doesn't carry over.
        Input.acceleration = default;
        StringWriter output = new();
        Console.SetIn(new StringReader(commands));
        Console.SetOut(output);
        Program.Main(null);
        return output.ToString().Split("\n\n");
    }

    [Fact]
    public void StepsAreCounted() {
        // The count must reach 2 by the third screen, after key w, with the player's Speed at 1;
        // screen 1 is left unchecked.
        string[] screens = Run("accel 2 0 0\naccel 2 0 0\nkey w");
        Assert.Contains("\"Step Count: 1\"", screens[0]);
        Assert.Contains("\"Step Count: 2\"", screens[2]);
        Assert.Contains("Speed 1", screens[2]);
    }

    [Fact]
    public void ProgressIsShown() {
        // 98 saved steps plus the key make 99 of the 100 the first milestone needs, hence scale
        // 0.99 and one step left.
        Assert.Contains("scale 0.99\nProgress: \"1 step until the next milestone\"", Run("key w", 98)[0]);
    }

    [Fact]
    public void MilestoneIsCelebrated() {
        // At 0.02 seconds per frame the banner is still up after 141 frames (2.82 s) and gone
        // after 151 (3.02 s), past the timerTime of 3 that Program gives the Step Counter.
        string[] screens = Run("key w\nwait 140\nwait 10", 99);
        Assert.Contains("Step Counter plays Jingle", screens[0]);
        Assert.Contains("Milestone Complete: RGB(1, 1, 1) Milestone 1\nMilestone Text: \"Congratulations!!!\nYou have reached the 1st milestone!\"", screens[0]);
        Assert.Contains("Milestone Complete", screens[1]);
        Assert.DoesNotContain("Milestone Complete", screens[2]);
    }

    [Fact]
    public void ProgressIsKept() {
        // Screen 2 is Game again: 100 steps, 400 short of the next milestone. The second Main
        // finds its input used up, so it only loads and closes Game, and the count must survive
        // that.
        Assert.Contains("\"400 steps until", Run("key w\nclick Settings\nclick Game", 99)[2]);
        Program.Main(null);
        Assert.Equal(100, PlayerPrefs.GetInt("StepCount"));
    }

    [Fact]
    public void MenuButtonOpensMilestonesWithOpeningSoundAndReachedIconsLit() {
        // With two milestones reached, icons and labels up to 2 are white and the rest stay black.
        string screen = Run("click Milestones", 0, 2)[0];
        Assert.Contains("AudioPlayer plays Opening Sound", screen);
        Assert.Contains("Milestone 2: RGB(1, 1, 1)\nMilestone 2 Text: \"\" RGB(1, 1, 1)", screen);
        Assert.Contains("Milestone 3: RGB(0, 0, 0)\nMilestone 3 Text: \"\" RGB(0, 0, 0)", screen);
    }

    [Fact]
    public void MuteIsKeptAndSilences() {
        // Screens are Settings, mute on, Milestones, Settings, Game and key w; from Milestones on
        // nothing plays, neither the opening sound nor the jingle at 100 steps.
        string[] screens = Run("click Settings\nmute on\nclick Milestones\nclick Settings\nclick Game\nkey w", 99);
        Assert.Contains("Mute: on", screens[3]);
        Assert.Contains("music off", screens[4]);
        Assert.DoesNotContain(" plays ", string.Concat(screens[2..]));
    }

    [Fact]
    public void VolumeIsKeptAndSetsMusic() {
        string[] screens = Run("click Settings\nvolume 0.3\nclick Game\nclick Settings");
        Assert.Contains("music on, volume 0.3", screens[2]);
        Assert.Contains("Volume: 0.3", screens[3]);
    }

    [Fact]
    public void SensitivityIsKeptAndIsThreshold() {
        // Screens 3 and 4 are the two readings: with sensitivity 3, a reading of 2 counts no step
        // and the jump to 6 counts one.
        string[] screens = Run("click Settings\nsensitivity 3\nclick Game\naccel 2 0 0\naccel 6 0 0\nclick Settings");
        Assert.Contains("\"Step Count: 0\"", screens[3]);
        Assert.Contains("\"Step Count: 1\"", screens[4]);
        Assert.Contains("Sensitivity: 3", screens[5]);
    }

    [Fact]
    public void ResetClearsProgress() {
        // After the reset, Game starts again 100 steps before the first milestone.
        string[] screens = Run("click Settings\nreset\nclick Game", 150, 1);
        Assert.Contains("ResetProgress plays Reset Sound", screens[1]);
        Assert.Contains("\"100 steps until", screens[2]);
    }

    [Fact]
    public void LaterMilestonesAreNamed() {
        // Each case sits one step before a milestone at 500, 1000 or 2000, with the earlier ones
        // already reached.
        foreach ((int steps, int reached, string name) in new[] { (499, 1, "2nd"), (999, 2, "3rd"), (1999, 3, "4th") }) {
            Assert.Contains("reached the " + name + " milestone!", Run("key w", steps, reached)[0]);
        }
    }

    [Fact]
    public void SensitivityBelowHalfIsUnset() {
        // Screen 3 is Game after both settings and screen 5 is Settings reopened: volume reads 1
        // and sensitivity 1.5, not the 0.3 set for either.
        string[] screens = Run("click Settings\nvolume 0.3\nsensitivity 0.3\nclick Game\naccel 1 0 0\nclick Settings");
        Assert.Contains("volume 1\n", screens[3]);
        Assert.Contains("\"Step Count: 0\"", screens[4]);
        Assert.Contains("Volume: 1\nSensitivity: 1.5", screens[5]);
    }
}
