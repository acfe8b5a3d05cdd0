/*
 * Plays the game's rules through Session: each test sets PlayerPrefs or manager state directly,
 * drives the game with commands, then asserts on managers and on-screen text. Restart quits and
 * reloads from the same prefs file, so values written before it are what the game reads on start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, played through the example host.</summary>
public class RuleTests
{
    static Mission FirstMission => LevelsManager.Instance.Cities[0].MissionGroups[0].Missions[0];

    [Fact]
    public void Energy_IsCountedFromTheSavedTimeAtStartAndOnResume_UpToTheMaximum()
    {
        using var s = new Session();
        PlayerPrefs.SetInt("UserEnergy", 2);
        // From 2 units saved 25 minutes ago, the game reaches 4 units with about 300 seconds left.
        // This points to one unit every 10 minutes.
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.AddMinutes(-25).ToString());
        s.Restart();
        Assert.Equal(4, s.Energy.Energy);
        Assert.InRange(EnergyManager.RemainingTime, 290, 300);

        s.Energy.Energy = 3;
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.AddMinutes(-11).ToString());
        // Resuming after a pause also recounts from the saved time: 11 minutes adds one unit to 3.
        s.Run("pause", "wait 1", "resume");
        Assert.Equal(4, s.Energy.Energy);

        // At 10 minutes a unit, 119 minutes would add 11, but energy stops at 5 and the timer text
        // stays empty while full.
        PlayerPrefs.SetString("PrevDatee", DateTime.Now.AddMinutes(-119).ToString());
        s.Restart();
        Assert.Equal(5, s.Energy.Energy);
        Assert.Equal("", s.Text("EnergyTimer"));
        s.ToMissions();
        // Starting a mission spends one unit and restarts the full 600-second wait.
        s.Run("click MissionScreenController.StartGame");
        Assert.Equal(4, s.Energy.Energy);
        Assert.InRange(EnergyManager.RemainingTime, 595, 600);
    }

    [Fact]
    public void Rewards_AReplayPaysTheReplayRewardAndABodyShotNoBonus()
    {
        using var s = new Session();
        FirstMission.Completed = true;
        s.ToMissions();
        Assert.Equal("The Meeting", s.Text("MissionName"));
        s.Run("click MissionScreenController.PreviousMission");
        Assert.Equal("50", s.Text("Reward"));
        Assert.NotNull(s.Find("Completed"));

        // The drag aims before the shot, and the result counts as a body shot: the head-shot
        // reward is 0, so the total equals the replay reward.
        s.Run("click MissionScreenController.StartGame", "wait 1", "click PlayScreenController.StartGame",
            "touch 1 moved 900 400 0 -15", "wait 3", "click PlayScreenController.AttemptShoot", "wait 10");
        Assert.Equal(new[] { "50", "0", "50" },
            new[] { "Reward", "HeadShotReward", "TotalReward" }.Select(n => s.Text("SucceedPanel/" + n)));
        Assert.Equal(1050, s.Coins);
    }

    [Fact]
    public void LevelProgress_IsSavedAndSurvivesALanguageChange()
    {
        using var s = new Session();
        FirstMission.Completed = true;
        LevelsManager.Instance.SaveGame();
        // The language change reloads mission names but keeps the completed flag. After Restart
        // the flag comes back from the saved file, and the second mission stays incomplete.
        LanguageManager.Instance.ChangeLanguage(1);
        Assert.Equal("El banquero", FirstMission.Name);
        Assert.True(FirstMission.Completed);
        s.Restart();
        Assert.True(FirstMission.Completed);
        Assert.False(LevelsManager.Instance.Cities[0].MissionGroups[0].Missions[1].Completed);
    }

    [Fact]
    public void WeaponStats_SumEveryLevelReachedAndTheClipFollowsThem()
    {
        using var s = new Session();
        var weapon = WeaponsManager.Instance.SelectedWeapon;
        // Both Grip levels are applied because the stats sum every level reached.
        foreach (var level in new[] { 1, 2 })
            WeaponsManager.Instance.UpgradePurchased(weapon.WeaponUpgrades[Enums.Upgrade.Grip][level]);
        WeaponsManager.Instance.UpgradePurchased(weapon.WeaponUpgrades[Enums.Upgrade.Clip][1]);
        Assert.Equal(55, weapon.Stability);
        Assert.Equal(6, weapon.ClipSize);
        Assert.Equal(2.5f, weapon.ReloadTime, 3);

        s.Play();
        // One bullet icon is shown for each round in the clip.
        Assert.Equal(6, s.Find("Bullets").transform.childCount);
    }
}
