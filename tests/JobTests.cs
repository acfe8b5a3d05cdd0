using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in ../shared/jobs.md, played through the example host.</summary>
public class JobTests
{
    [Fact]
    public void Job01_SplashGivesWayToTheMainMenuAfterThreeSecondsAndMainScriptsLiveOn()
    {
        using var s = new Session(toMainMenu: false);
        var main = s.Main;
        s.Run("wait 2.9");
        Assert.Equal("Splash", EngineHost.SceneName);
        s.Run("wait 0.2");
        Assert.Equal("MainMenu", EngineHost.SceneName);
        Assert.Same(main, s.Main);
    }

    [Fact]
    public void Job02_MainMenuLinksOpenTheirAddresses()
    {
        using var s = new Session();
        s.Run("click MainMenuController.Facebook", "click MainMenuController.Twitter", "click MainMenuController.MoreGame");
        Assert.Contains("OpenURL https://www.facebook.com/", s.Output);
        Assert.Contains("OpenURL https://twitter.com/", s.Output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/", s.Output);
    }

    [Fact]
    public void Job03_SettingsSetVolumesAndBloodWhichAreRemembered()
    {
        using var s = new Session();
        s.Run("click MainMenuController.OpenSettingsPopup", "wait 0.1", "set MusicVolume 0.3", "set SoundVolume 0.4", "set Blood 0");
        var sound = s.Main.GetComponent<SoundManager>();
        Assert.Equal(new[] { 0.3f, 0.4f, 0.4f }, new[] { sound.Theme.volume, sound.City.volume, sound.Shoot.volume });
        s.Run("click SettingsPopupController.DisposePopup", "wait 0.1");
        Assert.Null(s.Find("SettingsPopup"));

        s.Restart();
        sound = s.Main.GetComponent<SoundManager>();
        Assert.Equal(new[] { 0.3f, 0.4f }, new[] { sound.Theme.volume, sound.Shoot.volume });
        s.Play();
        s.Run("click PlayScreenController.AttemptShoot", "wait 0.1");
        Assert.True(GameObject.FindGameObjectWithTag("Target").GetComponent<Citizen>().IsDead);
        Assert.Null(s.Find("Blood"));
    }

    [Fact]
    public void Job04_PickingALanguageRelabelsReloadsMissionTextsAndIsRemembered()
    {
        using var s = new Session();
        s.Run("click MainMenuController.OpenSettingsPopup", "wait 0.1");
        var dropdown = s.Find("Language").GetComponent<Dropdown>();
        Assert.Equal(new[] { "English", "Español" }, dropdown.options.Select(o => o.text));
        Assert.Equal(0, dropdown.value);
        s.Run("set Language 1");
        Assert.Equal("Jugar", s.Text("PlayLabel"));
        Assert.Equal("Ajustes", s.Text("SettingsPopup/SettingsLabel"));
        Assert.Equal("El banquero", LevelsManager.Instance.ActiveMission.Name);

        s.Restart();
        Assert.Equal("Jugar", s.Text("PlayLabel"));
        Assert.Equal("El banquero", LevelsManager.Instance.ActiveMission.Name);
    }

    [Fact]
    public void Job05_TopBarKeepsInStepAndOpensEnergyPopupOnlyBelowMaximum()
    {
        using var s = new Session();
        Assert.Equal(new[] { "1000", "10" }, new[] { s.Text("TopBar/Coins"), s.Text("TopBar/Diamonds") });
        Assert.Equal(5, s.Find("TopBar/Energy").GetComponent<Slider>().value);
        s.Main.GetComponent<CoinManager>().Coin = 1500;
        s.Main.GetComponent<DiamondManager>().Diamond = 3;
        Assert.Equal(new[] { "1500", "3" }, new[] { s.Text("TopBar/Coins"), s.Text("TopBar/Diamonds") });

        s.Run("click TopBarController.OpenEnergyBuyPopup");
        Assert.Null(s.Find("EnergyBuyPopup"));
        s.Run("click MainMenuController.RemoveCoinTest", "click TopBarController.OpenEnergyBuyPopup");
        Assert.Equal(4, s.Find("TopBar/Energy").GetComponent<Slider>().value);
        Assert.NotNull(s.Find("EnergyBuyPopup"));
        s.Run("click TopBarController.OpenStorePopup");
        Assert.NotNull(s.Find("StorePopup"));
    }

    [Fact]
    public void Job06_StartingAMissionCostsEnergyThatComesBackAfterTenMinutes()
    {
        using var s = new Session();
        s.Run("click MainMenuController.RemoveCoinTest");
        Assert.Equal(4, s.Energy.Energy);
        s.Energy.Energy = 5;
        s.ToMissions();
        s.Run("click MissionScreenController.StartGame", "wait 0.1", "click PlayScreenController.GoToMissionsScreen", "wait 2");
        Assert.Equal(4, s.Energy.Energy);
        Assert.Matches("^9:5[0-9]$", s.Text("EnergyTimer"));
        s.Run("wait 597");
        Assert.Equal(4, s.Energy.Energy);
        s.Run("wait 2");
        Assert.Equal(5, s.Energy.Energy);
        Assert.Equal("", s.Text("EnergyTimer"));
    }

    [Fact]
    public void Job07_EnergyPopupRefillsForDiamondsOrAVideo()
    {
        using var s = new Session();
        s.Run("click MainMenuController.RemoveCoinTest", "click MainMenuController.RemoveCoinTest",
            "click TopBarController.OpenEnergyBuyPopup", "wait 0.1", "click EnergyBuyPopupController.BuyEnergyClicked", "wait 0.1");
        Assert.Equal(3, s.Energy.Energy);
        Assert.NotNull(s.Find("StorePopup"));
        Assert.Null(s.Find("EnergyBuyPopup"));

        s.Main.GetComponent<DiamondManager>().Diamond = 20;
        s.Run("click TopBarController.OpenEnergyBuyPopup", "wait 0.1", "click EnergyBuyPopupController.BuyEnergyClicked");
        Assert.Equal(new[] { 5, 5 }, new[] { s.Energy.Energy, s.Diamonds });

        s.Run("click MainMenuController.RemoveCoinTest", "click TopBarController.OpenEnergyBuyPopup", "wait 0.1",
            "click EnergyBuyPopupController.WatchVideoClicked", "wait 0.1");
        Assert.Equal(5, s.Energy.Energy);
        Assert.Contains("Ad shown: rewarded video", s.Output);
    }

    [Fact]
    public void Job08_StoreShowsTheSixPacksBuysUnpaidAndAddsDiamondsForACompletedPurchase()
    {
        using var s = new Session();
        s.Run("click TopBarController.OpenStorePopup");
        var ids = new[] { "bluegem", "redgem", "greengem", "pinkgem", "yellowgem", "purplegem" };
        Assert.Equal(ids, new[] { "Blue", "Red", "Green", "Pink", "Yellow", "Purple" }.Select(c => s.Text(c + "Header")));
        s.Run("click StorePopupController.BuyAttempt redgem");
        Assert.Contains("purchase failed", s.Output);
        Assert.Equal(10, s.Diamonds);

        // The store's part, played by the test: each pack's purchase completes.
        var gains = new[] { 100, 300, 600, 900, 1200, 2000 };
        for (int i = 0; i < ids.Length; i++)
        {
            int before = s.Diamonds;
            IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(IAPManager.Instance.GetProductWithId(ids[i])));
            Assert.Equal(before + gains[i], s.Diamonds);
        }
        s.Run("click StorePopupController.GoExchange", "wait 0.1");
        Assert.NotNull(s.Find("ExchangePopup"));
        Assert.Null(s.Find("StorePopup"));
    }

    [Fact]
    public void Job09_ExchangeShowsTwentyCoinsADiamondCappedAtTheDiamondsOwned()
    {
        using var s = new Session();
        s.Run("click TopBarController.OpenStorePopup", "click StorePopupController.GoExchange", "wait 0.1", "set DiamondInput 3");
        Assert.Equal("60", s.Text("CoinText"));
        s.Run("set DiamondInput 50");
        Assert.Equal(new[] { "10", "200" }, new[] { s.Find("DiamondInput").GetComponent<InputField>().text, s.Text("CoinText") });
        s.Run("set DiamondInput");
        Assert.Equal("0", s.Text("CoinText"));
        s.Run("set DiamondInput 4", "click ExchangePopup.Exchange", "wait 0.1");
        Assert.Equal(new[] { 6, 1080 }, new[] { s.Diamonds, s.Coins });
        Assert.Null(s.Find("ExchangePopup"));

        s.Run("click TopBarController.OpenStorePopup", "click StorePopupController.GoExchange", "wait 0.1", "set DiamondInput -5");
        Assert.Equal("0", s.Text("CoinText"));
        s.Run("click ExchangePopup.Exchange", "wait 0.1");
        Assert.Equal(new[] { 6, 1080 }, new[] { s.Diamonds, s.Coins });
    }

    [Fact]
    public void Job10_ArsenalShowsTheSelectedWeaponTurnsItAndLeadsOn()
    {
        using var s = new Session();
        s.Run("click MainMenuController.WeaponScreenBtnClicked", "wait 0.6");
        Assert.Equal("WeaponScreen", EngineHost.SceneName);
        var model = s.Find("Dragunov SVD").transform;
        Assert.Equal(new[] { "Dragunov SVD", "100", "5" }, new[] { s.Text("Stats/Name"), s.Text("DamageRow/Value"), s.Text("ClipSizeRow/Value") });
        s.Run("axis Horizontal 1", "wait 0.5", "axis Horizontal 0", "wait 2");
        Assert.InRange(model.rotation.eulerAngles.y, 98f, 101f);
        s.Run("touch 0 moved 600 300 60 0", "wait 2");
        Assert.InRange(model.rotation.eulerAngles.y, 68f, 71f);
        s.Run("click WeaponsScreenController.OpenSettingsPopup", "click WeaponsScreenController.OpenStorePopup");
        Assert.NotNull(s.Find("SettingsPopup"));
        Assert.NotNull(s.Find("StorePopup"));
        s.Run("click WeaponsScreenController.BackClicked", "wait 0.6");
        Assert.Equal("MainMenu", EngineHost.SceneName);
        s.ToMissions();
        Assert.Equal("MissionScreen", EngineHost.SceneName);
    }

    [Fact]
    public void Job11_WeaponListPreviewsBuysAndSelectsWeaponsAndRemembersTheChoice()
    {
        using var s = new Session();
        s.Run("click MainMenuController.WeaponScreenBtnClicked", "wait 0.6", "click WeaponsScreenController.OpenWeaponBuyScreen",
            "click WeaponListController.WeaponSelected M24");
        Assert.NotNull(s.Find("M24"));
        Assert.Equal(new[] { "M24", "120", "800" }, new[] { s.Text("Stats/Name"), s.Text("DamageRow/Value"), s.Text("BuyWeapon/Text") });
        s.Run("click WeaponListController.BuySelectedWeapon");
        Assert.Equal(200, s.Coins);
        Assert.Equal("M24", WeaponsManager.Instance.SelectedWeapon.Name);

        s.Run("click WeaponListController.WeaponSelected Barrett M82", "click WeaponListController.BuySelectedWeapon");
        Assert.NotNull(s.Find("StorePopup"));
        Assert.False(WeaponsManager.Instance.GetWeaponWithName("Barrett M82").Purchased);

        s.Run("click WeaponListController.WeaponSelected Dragunov SVD");
        Assert.Null(s.Find("BuyWeapon"));
        s.Run("click WeaponListController.ChangeWeapon");
        Assert.Null(s.Find("SelectWeapon"));
        s.Run("click WeaponsScreenController.BackClicked");
        Assert.NotNull(s.Find("Dragunov SVD"));

        s.Restart();
        Assert.Equal("Dragunov SVD", WeaponsManager.Instance.SelectedWeapon.Name);
        Assert.True(WeaponsManager.Instance.GetWeaponWithName("M24").Purchased);
    }

    [Fact]
    public void Job12_UpgradesShowGainsMoveTheCameraAreBoughtWithCoinsAndRemembered()
    {
        using var s = new Session();
        s.Run("click MainMenuController.WeaponScreenBtnClicked", "wait 0.6", "click WeaponsScreenController.OpenUpgradeScreen",
            "click UpgradeMenuControler.ShowUpgradeInfo 1", "wait 1");
        Assert.Equal(new[] { "+10", "100" }, new[] { s.Text("DamageRow/UpgradeValue"), s.Text("BuyUpgrade/Text") });
        var ammo = s.Find("Dragunov SVD/Ammo").transform.position;
        Assert.True(Vector3.Distance(ammo + new Vector3(-40, 110, -200), s.Find("Camera").transform.position) < 0.01f);

        s.Run("click UpgradeMenuControler.BuyUpgrade", "click UpgradeMenuControler.ShowUpgradeInfo 1", "click UpgradeMenuControler.BuyUpgrade");
        Assert.Equal(700, s.Coins);
        Assert.Equal("130", s.Text("DamageRow/Value"));
        Assert.False(s.Find("Upgrades/Ammo").GetComponent<Button>().interactable);
        Assert.True(s.Find("Upgrades/Muzzle").GetComponent<Button>().interactable);

        s.Main.GetComponent<CoinManager>().Coin = 50;
        s.Run("click UpgradeMenuControler.ShowUpgradeInfo 0", "click UpgradeMenuControler.BuyUpgrade");
        Assert.NotNull(s.Find("StorePopup"));
        Assert.Equal(50, s.Coins);

        s.Restart();
        Assert.Equal(2, WeaponsManager.Instance.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Ammo]);
        Assert.Equal(130, WeaponsManager.Instance.SelectedWeapon.Damage);
    }

    [Fact]
    public void Job13_MissionScreenShowsCitiesMissionsLocksAndTheDamageAlert()
    {
        using var s = new Session();
        s.ToMissions();
        Assert.Equal(new[] { "Chicago", "The Banker", "1/3", "1", "200" },
            new[] { "MissionScreen/City", "MissionName", "MissionNumber", "MissionDetail/Energy", "Reward" }.Select(s.Text));
        Assert.Null(s.Find("Completed"));
        Assert.True(s.Find("Start").GetComponent<Button>().interactable);
        s.Run("click MissionScreenController.NextMission", "wait 0.1");
        Assert.Equal("2/3", s.Text("MissionNumber"));
        Assert.False(s.Find("Start").GetComponent<Button>().interactable);
        Assert.Null(s.Find("DamageRecommended"));
        s.Run("click MissionScreenController.NextMission", "click MissionScreenController.PreviousMission", "click MissionScreenController.NextMission");
        Assert.Equal("The Bodyguard", s.Text("MissionName"));
        Assert.NotNull(s.Find("DamageRecommended"));

        s.Run("click MapController.ChangeMissionGroup 1");
        Assert.Equal(new[] { "The Smuggler", "1/2" }, new[] { s.Text("MissionName"), s.Text("MissionNumber") });
        s.Run("click MissionScreenController.NextCity", "wait 1");
        Assert.Equal("Madrid", s.Text("MissionScreen/City"));
        Assert.Null(s.Find("MissionDetail"));
        Assert.Equal("Soon", s.Text("Soon"));
        Assert.False(s.Find("CityNext").GetComponent<Button>().interactable);
        s.Run("click MissionScreenController.PreviousCity", "wait 1");
        Assert.Equal("Chicago", s.Text("MissionScreen/City"));

        s.Run("click MissionScreenController.NextMission", "click MissionScreenController.NextMission", "click MissionScreenController.DamageRecommendedBtnClicked",
            "click DamageAlertPopupScript.GoToArsenal", "wait 0.1");
        Assert.Equal("WeaponScreen", EngineHost.SceneName);
        s.Run("click WeaponsScreenController.GoToMissionScreen", "wait 1", "click MissionScreenController.BackClicked", "wait 0.1");
        Assert.Equal("WeaponScreen", EngineHost.SceneName);
    }

    [Fact]
    public void Job14_StartingAMissionCostsEnergyOrOpensTheEnergyPopupAtZero()
    {
        using var s = new Session();
        s.ToMissions();
        s.Run("click MissionScreenController.StartGame", "wait 0.1");
        Assert.Equal("PlayScene", EngineHost.SceneName);
        Assert.Equal(4, s.Energy.Energy);
        s.Run("click PlayScreenController.GoToMissionsScreen", "wait 0.1");
        s.Energy.Energy = 0;
        s.Run("click MissionScreenController.StartGame", "wait 0.1");
        Assert.Equal("MissionScreen", EngineHost.SceneName);
        Assert.NotNull(s.Find("EnergyBuyPopup"));
    }

    [Fact]
    public void Job15_PlaySceneLoadsTheLevelTargetAndCitizensWithBriefingPauseAndCameras()
    {
        using var s = new Session();
        s.ToMissions();
        s.Run("click MissionScreenController.StartGame", "wait 0.5");
        var player = GameObject.FindGameObjectWithTag("Player").transform;
        Assert.Equal(new Vector3(0, 1.72f, 0).ToString(), player.position.ToString());
        Assert.Equal(new[] { "The Banker", "Eliminate the banker.", "A banker launders money for the mob." },
            new[] { "InfoPanel/Name", "InfoPanel/Goal", "InfoPanel/Description" }.Select(s.Text));
        var target = GameObject.FindGameObjectWithTag("Target");
        Assert.Equal(100, target.GetComponent<Citizen>().Health);
        Assert.Equal(new Vector3(0, 0, 30).ToString(), target.transform.position.ToString());
        var citizens = GameObject.FindGameObjectsWithTag("Citizen");
        Assert.Equal(2, citizens.Length);
        Assert.True(citizens.All(c => c.GetComponent<Animator>().GetBool("Walk")));
        Assert.True(GameObject.FindGameObjectWithTag("TargetCam").GetComponent<Camera>().enabled);
        s.Run("wait 2.5");
        Assert.Equal(0f, Time.timeScale);

        s.Run("click PlayScreenController.StartGame");
        var seen = new System.Collections.Generic.HashSet<GameObject>(citizens);
        for (int frame = 0; frame < 310; frame++)
        {
            s.Run("wait 0.0167");
            seen.UnionWith(GameObject.FindGameObjectsWithTag("Citizen"));
        }
        Assert.Equal(3, seen.Count);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(s.Find("InfoPanel"));
        Assert.Null(s.Find("InfoButton"));
        Assert.Equal("Resume", s.Get<PlayScreenController>().InfoPanelPlayButtonText.text);
        s.Run("wait 4");
        Assert.True(target.transform.position.x > 1f);
        Assert.True(target.GetComponent<Animator>().GetBool("Walk"));
        s.Run("click PlayScreenController.PauseMenu");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(s.Find("InfoPanel"));

        s.Run("click PlayScreenController.GoToMissionsScreen", "wait 1", "click MapController.ChangeMissionGroup 1",
            "click MissionScreenController.StartGame", "wait 1", "click PlayScreenController.StartGame");
        Assert.NotNull(s.Find("InfoButton"));
        Assert.False(GameObject.FindGameObjectWithTag("TargetCam").GetComponent<Camera>().enabled);
    }

    [Fact]
    public void Job16_AimTurnsTheViewWithinLimitsAndZoomNarrowsTheZoomCamera()
    {
        using var s = new Session();
        s.Play();
        var player = GameObject.FindGameObjectWithTag("Player").transform;
        s.Run("touch 1 moved 900 400 -150 60", "wait 3");
        Assert.Equal(356f, player.rotation.eulerAngles.x, 1);
        Assert.Equal(350f, player.rotation.eulerAngles.y, 1);
        s.Run("touch 1 moved 900 400 3000 0", "wait 3");
        Assert.Equal(60f, player.rotation.eulerAngles.y, 1);
        s.Run("touch 0 began 100 300 0 0", "wait 0.1", "touch 0 ended 100 300 0 0", "wait 0.1", "touch 0 moved 900 400 -3000 0", "wait 3");
        Assert.Equal(300f, player.rotation.eulerAngles.y, 1);

        s.Run("set ZoomSlider 3", "wait 1");
        Assert.True(GameObject.FindGameObjectWithTag("ZoomCam").GetComponent<Camera>().enabled);
        Assert.False(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled);
        Assert.Equal(30f, GameObject.FindGameObjectWithTag("ZoomCam").GetComponent<Camera>().fieldOfView, 1);
        s.Run("set ZoomSlider 1");
        Assert.True(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled);

        var holder = s.Find("WeaponHolder").transform;
        var sway = holder.localRotation.eulerAngles;
        s.Run("wait 0.5");
        Assert.NotEqual(sway.ToString(), holder.localRotation.eulerAngles.ToString());

        WeaponsManager.Instance.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Body] = 1;
        s.Run("click PlayScreenController.PauseMenu", "click PlayScreenController.RestartMissions", "wait 1", "click PlayScreenController.StartGame", "wait 1.3");
        holder = s.Find("WeaponHolder").transform;
        Assert.Equal(Mathf.Sin(Time.time * 2) / 2.25f, (holder.localRotation.eulerAngles.x + 180) % 360 - 180, 3);
    }

    [Fact]
    public void Job17_ShotsUseTheClipHarmTheNearestHitReloadAndAlarmEveryone()
    {
        using var s = new Session();
        s.Play("click MissionScreenController.NextMission", "click MissionScreenController.NextMission");
        var bullets = s.Find("Bullets").transform;
        Assert.Equal(5, bullets.childCount);
        s.Run("click PlayScreenController.AttemptShoot", "wait 0.4");
        var target = GameObject.FindGameObjectWithTag("Target");
        Assert.Equal(50, target.GetComponent<Citizen>().Health);
        Assert.False(GameObject.FindGameObjectWithTag("BulletCam").GetComponent<Camera>().enabled);
        Assert.NotNull(s.Find("tall-l/Blood"));
        Assert.Equal(4, Enumerable.Range(0, 5).Count(i => bullets.GetChild(i).GetComponent<Image>().color.a == 1));
        Assert.True(target.GetComponent<Animator>().GetBool("Escape"));
        Assert.All(GameObject.FindGameObjectsWithTag("Citizen"), c => Assert.True(c.GetComponent<Animator>().GetBool("Escape")));

        for (int shot = 0; shot < 4; shot++) s.Run("click PlayScreenController.AttemptShoot", "wait 0.4");
        var play = s.Get<PlayScreenController>();
        Assert.True(play.IsReloading);
        Assert.True(GameObject.FindGameObjectWithTag("Weapon").transform.localPosition.z < -0.3f);
        s.Run("click PlayScreenController.AttemptShoot", "wait 4");
        Assert.False(play.IsReloading);
        Assert.True(Enumerable.Range(0, 5).All(i => bullets.GetChild(i).GetComponent<Image>().color.a == 1));
    }

    [Fact]
    public void Job18_KillingTheLastTargetFliesTheBulletCameraThenPaysAndSavesTheWin()
    {
        using var s = new Session();
        s.Run("wait 12");
        s.Play();
        s.Run("click PlayScreenController.AttemptShoot", "wait 0.1");
        Assert.True(GameObject.FindGameObjectWithTag("BulletCam").GetComponent<Camera>().enabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(s.Find("Bullet/Model"));
        s.Run("wait 6");
        Assert.Equal(1225, s.Coins);
        Assert.True(LevelsManager.Instance.Cities[0].MissionGroups[0].Missions[0].Completed);
        Assert.StartsWith("{\"Cities\":[{\"MissionGroups\":[{\"Missions\":[true,", PlayerPrefs.GetString("LevelSaveData"));
        s.Run("wait 3.5");
        Assert.Equal(new[] { "The banker is down.", "200", "25", "225" },
            new[] { "Message", "Reward", "HeadShotReward", "TotalReward" }.Select(n => s.Text("SucceedPanel/" + n)));
        Assert.Contains("Ad shown: interstitial", s.Output);
    }

    [Fact]
    public void Job19_ACitizenKilledAnEscapeOrAKillAtTheWrongMomentFailsWithItsReason()
    {
        using var s = new Session();
        s.Play();
        s.Run("touch 1 moved 900 400 -210.6 0", "wait 3", "click PlayScreenController.AttemptShoot", "wait 3.5");
        Assert.Equal(new[] { "The banker got away.", "A citizen was killed" }, new[] { s.Text("FailedPanel/Message"), s.Text("FailedPanel/Reason") });
        Assert.Contains("Ad shown: interstitial", s.Output);

        s.Run("click PlayScreenController.GoToWeaponsScreen", "wait 0.1", "click WeaponsScreenController.OpenSettingsPopup", "wait 0.1", "set Language 1");
        s.Run("click WeaponsScreenController.GoToMissionScreen", "wait 1", "click MissionScreenController.StartGame", "wait 1", "click PlayScreenController.StartGame", "wait 22");
        Assert.Null(GameObject.FindGameObjectWithTag("Target"));
        Assert.Equal(new[] { "El banquero escapó.", "El objetivo escapó" }, new[] { s.Text("FailedPanel/Message"), s.Text("FailedPanel/Reason") });

        s.Run("click PlayScreenController.GoToMissionsScreen", "wait 1", "click MissionScreenController.NextMission",
            "click MissionScreenController.StartGame", "wait 1", "click PlayScreenController.StartGame", "wait 1", "click PlayScreenController.AttemptShoot", "wait 10");
        Assert.Equal("Momento equivocado: el objetivo aún no podía morir", s.Text("FailedPanel/Reason"));
        Assert.Null(s.Find("SucceedPanel"));
        Assert.Equal(1000, s.Coins);
        Assert.False(LevelsManager.Instance.Cities[0].MissionGroups[0].Missions[1].Completed);
        Assert.InRange(s.Output.Split("Ad shown: interstitial").Length - 1, 1, 4);
    }

    [Fact]
    public void Job20_AfterAMissionRestartCostsEnergyOrLeadsToTheArsenalOrMissions()
    {
        using var s = new Session();
        s.Play();
        s.Run("click PlayScreenController.RestartMissions", "wait 0.1");
        Assert.Equal("PlayScene", EngineHost.SceneName);
        Assert.Equal(3, s.Energy.Energy);
        s.Energy.Energy = 0;
        s.Run("click PlayScreenController.RestartMissions", "wait 0.1");
        Assert.NotNull(s.Find("EnergyBuyPopup"));
        s.Run("click PlayScreenController.GoToWeaponsScreen", "wait 0.1");
        Assert.Equal("WeaponScreen", EngineHost.SceneName);
        var sound = s.Main.GetComponent<SoundManager>();
        Assert.True(sound.Theme.isPlaying && !sound.City.isPlaying);
        s.Energy.Energy = 5;
        s.Run("click WeaponsScreenController.GoToMissionScreen", "wait 1", "click MissionScreenController.StartGame", "wait 0.1",
            "click PlayScreenController.GoToMissionsScreen", "wait 0.1");
        Assert.Equal("MissionScreen", EngineHost.SceneName);
    }

    [Fact]
    public void Job21_ProgressOutlivesARestart()
    {
        using var s = new Session();
        s.Main.GetComponent<CoinManager>().Coin = 1234;
        s.Main.GetComponent<DiamondManager>().Diamond = 7;
        s.Energy.Energy = 3;
        LanguageManager.Instance.ChangeLanguage(1);
        LevelsManager.Instance.Cities[0].MissionGroups[0].Missions[0].Completed = true;
        WeaponsManager.Instance.WeaponPurchased("M24");
        WeaponsManager.Instance.UpgradePurchased(WeaponsManager.Instance.SelectedWeapon.WeaponUpgrades[Enums.Upgrade.Scope][1]);
        s.Main.GetComponent<SoundManager>().MusicVolume = 0.5f;
        SettingsManager.SetBloodStatus(false);

        s.Restart();
        Assert.Equal(new[] { 1234, 7, 3 }, new[] { s.Coins, s.Diamonds, s.Energy.Energy });
        Assert.True(LevelsManager.Instance.Cities[0].MissionGroups[0].Missions[0].Completed);
        Assert.Equal("M24", WeaponsManager.Instance.SelectedWeapon.Name);
        Assert.Equal(1, WeaponsManager.Instance.SelectedWeapon.UpgradeLevels[Enums.Upgrade.Scope]);
        Assert.Equal(1, LanguageManager.Instance.ActiveLanguage.Id);
        Assert.Equal(0.5f, s.Main.GetComponent<SoundManager>().MusicVolume);
        Assert.False(SettingsManager.IS_BLOOD_ACTIVE);
    }

    [Fact]
    public void Job22_ParseEnumIgnoresCaseAndThrowsOnAnUnknownName()
    {
        Assert.Equal(Enums.CoinType.Gold, Enums.ParseEnum<Enums.CoinType>("gOLD"));
        Assert.Throws<ArgumentException>(() => Enums.ParseEnum<Enums.Upgrade>("Barrel"));
    }
}
