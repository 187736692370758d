/*
 * Checks the first-run start screen and what the game keeps between runs. Defaults are written to
 * PlayerPrefs, and the sound toggle swaps icons and the AudioListener. The tutorial freezes time
 * until its button is pressed, and bad commands are skipped. Two runs of the Play.dll program, fed
 * commands on stdin, show that sound and tutorial state last.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartScreenWritesDefaultsAndShowsTheSoundIcons()
    {
        // After the constructor's DeleteAll, the start screen writes Sound as 1 and scoreMax and
        // Howplay as 0.
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("scoreMax"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Howplay")));
        Transform icons = Uimanager.instance.setSound.transform;
        Assert.True(icons.GetChild(0).gameObject.activeSelf);
        Assert.False(icons.GetChild(1).gameObject.activeSelf);
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void FirstPlayShowsTheTutorialWithTimeFrozenUntilItsButton()
    {
        Run("play");
        Assert.False(Uimanager.instance.isPlay);
        Run("wait 0.3");
        Assert.True(Uimanager.instance.isPlay);
        Assert.True(Uimanager.instance.GetComponent<Animator>().GetBool("hpl"));
        // With the tutorial open, timeScale is 0, so 10 s of waiting spawns no enemies until
        // "howplay" is pressed.
        Assert.Equal(0, Time.timeScale);
        Run("wait 10");
        Assert.Empty(Enemies());
        Run("howplay", "wait 4");
        Assert.False(Uimanager.instance.GetComponent<Animator>().GetBool("hpl"));
        Assert.NotEmpty(Enemies());
    }

    [Fact]
    public void SoundToggleSwapsTheIconsAndTheListener()
    {
        Run("sound");
        Transform icons = Uimanager.instance.setSound.transform;
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(icons.GetChild(0).gameObject.activeSelf);
        Assert.True(icons.GetChild(1).gameObject.activeSelf);
        Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
        Run("sound");
        Assert.True(icons.GetChild(0).gameObject.activeSelf);
        Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void ACommandWithAMissingOrWrongNumberIsRefusedAndTheGameGoesOn()
    {
        // "down 1" is missing a number and "wait abc" has a wrong one; both are refused, and the
        // commands after them still run.
        Run("down 1", "wait abc", "play", "wait 0.4");
        Assert.True(Uimanager.instance.isPlay);
    }

    static string RunProgram(string input)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Play.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process process = Process.Start(start);
        process.StandardInput.Write(input);
        // Closing stdin ends the input, which lets the program finish so that ReadToEnd returns.
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    [Fact]
    public void ASecondRunOfTheProgramKeepsTheTutorialFlagAndTheSound()
    {
        // The first run shows the tutorial and turns sound off.
        Assert.Contains("sound off | tutorial shown", RunProgram("play\nwait 0.4\nsound\n"));
        string second = RunProgram("play\nwait 0.4\n");
        Assert.Contains("GameAdsManager.GameStart", second);
        // The second run finds both saved: the tutorial is not shown again and sound stays off.
        Assert.EndsWith("sound off | tutorial no", second.Trim());
    }
}
