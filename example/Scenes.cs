/*
 * The scenes and prefabs that the Unity editor would hold, built in code: just the objects, tags,
 * names, layers and field values that the scripts look up or bind, with blank placeholders for
 * art. Prefabs for maps, levels and weapon models follow the data files in Resources.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and popup as a hierarchy of GameObjects and fills the fields that the scripts
/// read. The builders are handed to the host as delegates by name rather than run here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Reads and parses Resources/&lt;name&gt;.json beside the executable on every call, so a
    /// missing file throws. The document is not disposed; the returned element must stay readable,
    /// because closures such as the Maps builder keep a city element until later.
    /// </summary>
    static JsonElement Data(string name) =>
        JsonDocument.Parse(File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json"))).RootElement;

    /// <summary>
    /// The parent is set before the tag and the active state. An object created inactive stays
    /// hidden, together with its children, until something activates it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates a child object named name and returns the new T on it, so callers reach the object
    /// through component.gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent, string tag = null) where T : Component, new() =>
        Obj(name, parent, tag).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, bool active = true)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.SetActive(active);
        return button;
    }

    static Slider Bar(string name, GameObject parent, float min, float max, Action changed = null, bool whole = false)
    {
        var slider = Add<Slider>(name, parent);
        slider.wholeNumbers = whole;
        slider.maxValue = max;
        slider.minValue = min;
        // The listener drops the float, so each changed handler takes no argument and is called on
        // every value change.
        if (changed != null) slider.onValueChanged.AddListener(v => changed());
        return slider;
    }

    static Animator Anim(string name, GameObject parent) => Add<Animator>(name, parent);

    /// <summary>
    /// Popup and effect fields receive whatever Resources.Load gives for the path, cast to
    /// GameObject; the paths match keys that Register passes to RegisterPrefab.
    /// </summary>
    static GameObject Prefab(string path) => (GameObject)Resources.Load(path);

    static Vector3 At(float x, float y, float z) => new Vector3(x, y, z);

    static GameObject Point(string name, GameObject parent, string tag, Vector3 position)
    {
        var point = Obj(name, parent, tag);
        point.transform.position = position;
        return point;
    }

    /// <summary>
    /// The canvas of every scene is a root object tagged MainCanvas.
    /// </summary>
    static GameObject Canvas()
    {
        var canvas = Add<Canvas>("Canvas", null, "MainCanvas");
        return canvas.gameObject;
    }

    public static void Register()
    {
        // These names are the strings that scene loads use; Game.Start loads "Splash" first.
        EngineHost.RegisterScene("Splash", Splash);
        EngineHost.RegisterScene("MainMenu", MainMenu);
        EngineHost.RegisterScene("WeaponScreen", WeaponScreen);
        EngineHost.RegisterScene("MissionScreen", MissionScreen);
        EngineHost.RegisterScene("PlayScene", PlayScene);
        EngineHost.RegisterPrefab("Popups/Settings", SettingsPopup);
        EngineHost.RegisterPrefab("Popups/Store", StorePopup);
        EngineHost.RegisterPrefab("Popups/Exchange", ExchangePopup);
        // Also lets the popup's StorePopup field be filled inside the expression while the builder
        // still returns the popup's object.
        EngineHost.RegisterPrefab("Popups/EnergyBuy", () => Obj("EnergyBuyPopup").AddComponent<EnergyBuyPopupController>().Also(p => p.StorePopup = Prefab("Popups/Store")).gameObject);
        EngineHost.RegisterPrefab("Popups/DamageAlert", () => Add<DamageAlertPopupScript>("DamageAlertPopup", null).gameObject);
        EngineHost.RegisterPrefab("Popups/VideoAdAlert", () => Label("VideoAdAlertPopup", null, "No video is available now").gameObject);
        EngineHost.RegisterPrefab("Citizen/tall-l", Citizen);
        EngineHost.RegisterPrefab("Bullet", () => { var bullet = Obj("Bullet"); Obj("Model", bullet); return bullet; });
        EngineHost.RegisterPrefab("UI/BulletImage", () => Add<Image>("BulletImage", null).gameObject);
        EngineHost.RegisterPrefab("Effects/Blood", () => Obj("Blood"));
        // Registers one prefab per weapon in Resources/weapons.json under
        // WeaponScreenWeapons/<Name>. name is a fresh local on each pass, so each lambda builds
        // its own weapon.
        foreach (var weapon in Data("weapons").GetProperty("Weapons").EnumerateArray())
        {
            var name = weapon.GetProperty("Name").GetString();
            EngineHost.RegisterPrefab("WeaponScreenWeapons/" + name, () => WeaponModel(name));
        }
        // Each language names its own level file through LevelJsonName. Cities from every language
        // file are registered, so a city listed in two files passes the same Maps and Levels keys
        // a second time.
        foreach (var language in Data("languages").GetProperty("Languages").EnumerateArray())
            foreach (var city in Data(language.GetProperty("LevelJsonName").GetString()).GetProperty("Cities").EnumerateArray())
            {
                int cityId = city.GetProperty("Id").GetInt32();
                EngineHost.RegisterPrefab("Maps/" + city.GetProperty("Name").GetString(), () => Map(city));
                foreach (var group in city.GetProperty("MissionGroups").EnumerateArray())
                    foreach (var mission in group.GetProperty("Missions").EnumerateArray())
                    {
                        // A level key joins the city, group and mission ids. For example, city 0,
                        // group 0, mission 1 gives Levels/0/0/1, the one path that Level treats
                        // differently.
                        var path = cityId + "/" + group.GetProperty("Id").GetInt32() + "/" + mission.GetProperty("Id").GetInt32();
                        EngineHost.RegisterPrefab("Levels/" + path, () => Level(path));
                    }
            }
    }

    /// <summary>
    /// Runs set on the value and returns that same value, so fields can be filled inside a chained
    /// expression.
    /// </summary>
    static T Also<T>(this T value, Action<T> set)
    {
        set(value);
        return value;
    }

    static void Splash()
    {
        // All managers share one root object tagged MainScripts. TopBar finds it by that tag to
        // read EnergyManager, so Splash must have built it before any scene with a top bar is
        // built.
        var main = Obj("MainScripts", null, "MainScripts");
        main.AddComponent<LanguageManager>();
        main.AddComponent<LevelsManager>();
        main.AddComponent<EnergyManager>();
        main.AddComponent<CoinManager>();
        main.AddComponent<DiamondManager>();
        main.AddComponent<WeaponsManager>();
        main.AddComponent<ScreenManager>();
        main.AddComponent<SettingsManager>();
        var sound = main.AddComponent<SoundManager>();
        sound.Theme = Add<AudioSource>("Theme", main);
        // Only the theme starts playing here; the City and Shoot sources are created but not
        // started.
        sound.Theme.Play();
        sound.City = Add<AudioSource>("City", main);
        sound.Shoot = Add<AudioSource>("Shoot", main);
        main.AddComponent<IAPManager>();
        // AdmobManager gets the VideoAdAlert popup, which is only a label with a fixed message.
        main.AddComponent<AdmobManager>().VideoAdAlertPopup = Prefab("Popups/VideoAdAlert");
        main.AddComponent<MainScriptsController>();
        main.AddComponent<UserDataManager>();
        Add<SplashController>("Splash", null);
    }

    static void TopBar(GameObject canvas)
    {
        var top = Add<TopBarController>("TopBar", canvas);
        top.DiamondText = Label("Diamonds", top.gameObject);
        top.CoinText = Label("Coins", top.gameObject);
        var energy = GameObject.FindGameObjectWithTag("MainScripts").GetComponent<EnergyManager>();
        // The energy bar runs from 0 to EnergyManager.MaxEnergy in whole steps, with the maximum
        // read once when the top bar is built.
        top.Energy = Bar("Energy", top.gameObject, 0, energy.MaxEnergy, whole: true);
        top.EnergyPopup = Prefab("Popups/EnergyBuy");
        top.StorePopup = Prefab("Popups/Store");
        Label("EnergyTimer", top.gameObject).gameObject.AddComponent<EnergyTimerController>();
    }

    static void MainMenu()
    {
        var canvas = Canvas();
        TopBar(canvas);
        var menu = Add<MainMenuController>("MainMenu", canvas);
        menu.SettingsPopup = Prefab("Popups/Settings");
        menu.StorePopup = Prefab("Popups/Store");
        menu.BottomMenuAC = Anim("BottomMenu", canvas);
        menu.BackBtn = Btn("BackBtn", canvas).gameObject;
        // Each label becomes a child of BottomMenu and gets a LanguageItem keyed Play, Arsenal or
        // Settings, so it shows only while BottomMenu is active.
        foreach (var id in new[] { "Play", "Arsenal", "Settings" })
            Label(id + "Label", menu.BottomMenuAC.gameObject).gameObject.AddComponent<LanguageItem>().Id = id;
    }

    static GameObject SettingsPopup()
    {
        var popup = Obj("SettingsPopup");
        var settings = popup.AddComponent<SettingsPopupController>();
        settings.PanelCanvas = popup;
        // Both volume bars run from 0 to 1 and call the popup's handler with no argument on every
        // change.
        settings.MusicVolumeObject = Bar("MusicVolume", popup, 0, 1, settings.MusicVolumeChanged).gameObject;
        settings.SoundVolumeObject = Bar("SoundVolume", popup, 0, 1, settings.SoundVolumeChanged).gameObject;
        // Blood works as an on/off switch: a whole-number bar from 0 to 1. It is set to 1 before
        // its listener is added, so building the popup does not call BloodChanged.
        var blood = Bar("Blood", popup, 0, 1, whole: true);
        blood.value = 1;
        blood.onValueChanged.AddListener(v => settings.BloodChanged());
        settings.BloodObject = blood.gameObject;
        Add<Dropdown>("Language", popup).gameObject.AddComponent<LanguageDropdown>();
        Label("SettingsLabel", popup).gameObject.AddComponent<LanguageItem>().Id = "Settings";
        return popup;
    }

    static GameObject StorePopup()
    {
        // Six header and price label pairs, one pair per colour, all children of the popup's own
        // object.
        var store = Add<StorePopupController>("StorePopup", null);
        var go = store.gameObject;
        store.BlueHeader = Label("BlueHeader", go);
        store.BluePrice = Label("BluePrice", go);
        store.RedHeader = Label("RedHeader", go);
        store.RedPrice = Label("RedPrice", go);
        store.GreenHeader = Label("GreenHeader", go);
        store.GreenPrice = Label("GreenPrice", go);
        store.PinkHeader = Label("PinkHeader", go);
        store.PinkPrice = Label("PinkPrice", go);
        store.YellowHeader = Label("YellowHeader", go);
        store.YellowPrice = Label("YellowPrice", go);
        store.PurpleHeader = Label("PurpleHeader", go);
        store.PurplePrice = Label("PurplePrice", go);
        store.Exchange = Prefab("Popups/Exchange");
        return go;
    }

    static GameObject ExchangePopup()
    {
        var exchange = Add<ExchangePopup>("ExchangePopup", null);
        exchange.DiamondText = Label("DiamondText", exchange.gameObject, "Diamonds");
        exchange.CoinText = Label("CoinText", exchange.gameObject);
        exchange.DiamondIF = Add<InputField>("DiamondInput", exchange.gameObject);
        // Every edit of the diamond field calls DiamondChanged, and the new text passed to the
        // listener is dropped.
        exchange.DiamondIF.onValueChanged.AddListener(text => exchange.DiamondChanged());
        return exchange.gameObject;
    }

    static void WeaponScreen()
    {
        var canvas = Canvas();
        TopBar(canvas);
        var camera = Add<Camera>("Camera", null, "MainCamera").gameObject;
        // The weapon-screen camera is a root object tagged MainCamera, 1000 units back along -Z.
        camera.transform.position = At(0, 0, -1000);
        var screen = Add<WeaponsScreenController>("WeaponScreen", canvas);
        screen.Camera = camera;
        screen.SettingsPopup = Prefab("Popups/Settings");
        screen.StorePopup = Prefab("Popups/Store");
        screen.BottomMenuAC = Anim("BottomMenu", canvas);
        screen.UpgradeMenuAC = Anim("UpgradeMenu", canvas);
        screen.WeaponListAC = Anim("WeaponList", canvas);

        var stats = Add<WeaponStatHudController>("Stats", canvas);
        // Each stat row holds a slider named after the stat, with a Fill Area child holding an
        // Upgrade image, then Value and UpgradeValue labels. max is the top of that stat's scale;
        // Range, for example, runs from 0 to 2000.
        Slider Stat(string name, float max)
        {
            var row = Obj(name + "Row", stats.gameObject);
            var slider = Bar(name, row, 0, max);
            Add<Image>("Upgrade", Obj("Fill Area", slider.gameObject));
            Label("Value", row);
            Label("UpgradeValue", row);
            return slider;
        }
        stats.DamageSlider = Stat("Damage", 300);
        stats.RangeSlider = Stat("Range", 2000);
        stats.StabilitySlider = Stat("Stability", 100);
        stats.MaxZoomSlider = Stat("MaxZoom", 10);
        stats.ClipSizeSlider = Stat("ClipSize", 15);
        stats.ReloadSlider = Stat("Reload", 5);
        stats.Name = Label("Name", stats.gameObject);
        screen.StatController = stats;

        // The upgrade buttons are children of UpgradeMenu, so they show only while that object is
        // active.
        var upgrades = Add<UpgradeMenuControler>("Upgrades", screen.UpgradeMenuAC.gameObject);
        var slots = upgrades.gameObject;
        upgrades.MuzzleBtn = Btn("Muzzle", slots);
        upgrades.AmmoBtn = Btn("Ammo", slots);
        upgrades.BodyBtn = Btn("Body", slots);
        upgrades.GripBtn = Btn("Grip", slots);
        upgrades.ScopeBtn = Btn("Scope", slots);
        upgrades.ClipBtn = Btn("Clip", slots);
        // One button serves both the upgrade menu and the screen. It is created inactive, so it
        // stays hidden until something enables it.
        upgrades.BuyBtn = screen.BuyUpgradeBtn = Btn("BuyUpgrade", slots, false);
        Label("Text", upgrades.BuyBtn.gameObject);
        upgrades.StatController = stats;
        upgrades.WeaponScreenController = screen;
        upgrades.StorePopup = Prefab("Popups/Store");

        var list = Add<WeaponListController>("Weapons", screen.WeaponListAC.gameObject);
        // One label per weapon in weapons.json, in file order, each showing the weapon's name.
        foreach (var weapon in Data("weapons").GetProperty("Weapons").EnumerateArray())
            Label("Weapon", list.gameObject, weapon.GetProperty("Name").GetString());
        // As with the upgrade button, the buy and select buttons are shared with the screen and
        // start inactive.
        list.BuyBtn = screen.BuyWeaponBtn = Btn("BuyWeapon", list.gameObject, false);
        Label("Text", list.BuyBtn.gameObject);
        list.SelectBtn = screen.ChangeWeaponBtn = Btn("SelectWeapon", list.gameObject, false);
        list.WeaponScrnCtrl = screen;
        list.StorePopup = Prefab("Popups/Store");
    }

    static GameObject WeaponModel(string name)
    {
        var model = Obj(name);
        float z = 0;
        // Places one point per Enums.Upgrade name, in declaration order, 20 up and 150 further
        // along z each time. Because z is increased before use, the first point is at z 150 and
        // the second at 300.
        foreach (var part in Enum.GetNames(typeof(Enums.Upgrade)))
            Point(part, model, null, At(0, 20, z += 150));
        return model;
    }

    static void MissionScreen()
    {
        var canvas = Canvas();
        TopBar(canvas);
        var screen = Add<MissionScreenController>("MissionScreen", canvas);
        var go = screen.gameObject;
        screen.CityBack = Btn("CityBack", go);
        screen.CitySelect = Label("City", go);
        screen.CityNext = Btn("CityNext", go);
        screen.MapLayer = Obj("MapLayer", go);
        // The MissionDetail object is stored on the screen and also kept as the parent for the
        // mission labels and buttons below.
        var detail = screen.MissionDetail = Obj("MissionDetail", go);
        screen.LevelHeader = Label("MissionName", detail);
        screen.MissionDescription = Label("Description", detail);
        screen.LevelBack = Btn("MissionBack", detail);
        screen.LevelNumberText = Label("MissionNumber", detail);
        screen.LevelNext = Btn("MissionNext", detail);
        screen.EnergyConsumeText = Label("Energy", detail);
        screen.RewardCoinText = Label("Reward", detail);
        screen.CompletedText = Label("Completed", detail, "Completed");
        screen.StartBtn = Btn("Start", detail);
        screen.DamageRecommendedBtn = Btn("DamageRecommended", detail);
        screen.EnergyBuyPopup = Prefab("Popups/EnergyBuy");
        screen.DamageAlertPopup = Prefab("Popups/DamageAlert");
    }

    static GameObject Map(JsonElement city)
    {
        var map = Add<MapController>("Map " + city.GetProperty("Name").GetString(), null);
        foreach (var group in city.GetProperty("MissionGroups").EnumerateArray())
            Btn("Group " + group.GetProperty("Id").GetInt32(), map.gameObject);
        // Only the city with Id 1 gets a Soon label; for every other city the map's Soon field
        // stays unset.
        if (city.GetProperty("Id").GetInt32() == 1) map.Soon = Label("Soon", map.gameObject, "Soon");
        return map.gameObject;
    }

    static void PlayScene()
    {
        var canvas = Canvas();
        // The play screen is tagged PlayScreenController, and the same controller is passed to
        // PlayerLook, PlayerShooting and CreateBullet.
        var play = Add<PlayScreenController>("PlayScreen", canvas, "PlayScreenController");
        var success = Add<SuccessHud>("SucceedPanel", canvas);
        success.SuccessMessage = Label("Message", success.gameObject);
        success.RewardText = Label("Reward", success.gameObject);
        success.HeadShotRewardText = Label("HeadShotReward", success.gameObject);
        success.TotalRewardText = Label("TotalReward", success.gameObject);
        play.SucceedPanel = success.gameObject;
        var fail = Add<FailHud>("FailedPanel", canvas);
        fail.FailMessage = Label("Message", fail.gameObject);
        fail.FailReasonText = Label("Reason", fail.gameObject);
        play.FailedPanel = fail.gameObject;
        var info = Add<BeforeGameInfoHud>("InfoPanel", canvas);
        info.MainHeader = Label("Name", info.gameObject);
        info.SumText = Label("Goal", info.gameObject);
        info.DescriptionText = Label("Description", info.gameObject);
        play.InfoPanelPlayButtonText = Label("PlayButtonText", info.gameObject, "Play");
        play.InfoPanel = info.gameObject;
        play.BackBtn = Btn("BackBtn", canvas).gameObject;
        play.Fade = Obj("Fade", canvas);
        // The zoom image starts inactive.
        play.ZoomImage = Obj("ZoomImage", canvas, active: false);
        play.BulletBaseContainer = Obj("Bullets", canvas);
        play.InfoButton = Btn("InfoButton", canvas).gameObject;
        play.EnergyBuyPopup = Prefab("Popups/EnergyBuy");
        // Zoom runs from 1 to 4 and calls UpdateZoom on every change. PlayerLook is given the same
        // slider, so both read one value.
        play.ZoomSlider = Bar("ZoomSlider", canvas, 1, 4, play.UpdateZoom);

        var player = Obj("Player", null, "Player");
        var look = player.AddComponent<PlayerLook>();
        look.PlayScreenCtrl = play;
        look.ZoomSlider = play.ZoomSlider;
        var holder = Obj("WeaponHolder", player);
        var animations = holder.AddComponent<PlayerAnimations>();
        holder.AddComponent<WeaponStability>();
        // One inactive child per weapon, named as in weapons.json and tagged Weapon, under the
        // WeaponHolder.
        foreach (var weapon in Data("weapons").GetProperty("Weapons").EnumerateArray())
            Obj(weapon.GetProperty("Name").GetString(), holder, "Weapon", false);
        // The barrel is a child of Player. Fired bullet images go into the play screen's Bullets
        // container, and hits use the Blood effect prefab.
        var shooting = Add<PlayerShooting>("WeaponBarrel", player, "WeaponBarrel");
        shooting.PlayScreenCtrl = play;
        shooting.PlayerAnimController = animations;
        shooting.Bullet = Prefab("UI/BulletImage");
        shooting.BulletHolder = play.BulletBaseContainer;
        shooting.Blood = Prefab("Effects/Blood");
        Add<Camera>("MainCamera", player, "MainCamera");
        Add<Camera>("ZoomCam", player, "ZoomCam");
        Add<Camera>("TargetCam", null, "TargetCam").gameObject.AddComponent<TargetCamScript>();
        Add<Camera>("BulletCam", null, "BulletCam");
        Add<CreateBullet>("BulletScript", null, "BulletScript").PlayScreenCtrl = play;
        // Eight plain materials, named Skin 0 to Skin 7.
        Add<GameController>("GameController", null).Materials = Enumerable.Range(0, 8).Select(i => new Material { name = "Skin " + i }).ToArray();
    }

    /// <summary>
    /// A mission's level: the player looks along +Z from 1.72 m up, so a straight shot meets the
    /// target's head 30 m ahead. Citizens come and go on a line to the left that runs through the
    /// player's spot (x = -z/4), so they never cross the line of fire, and a shot turned 14 degrees
    /// to the left meets them. The target spawns in the line of fire, waits 10 s, walks aside,
    /// then runs out to the right. In Chicago's second Downtown mission it may not die while it waits.
    /// </summary>
    static GameObject Level(string path)
    {
        var level = Obj("Level " + path);
        // The look limit is 60 to the left and right and 30 up and down, around the player spot
        // 1.72 up.
        Point("PlayerPos", level, "PlayerPos", At(0, 1.72f, 0)).AddComponent<PlayerLookLimit>()
            .Also(l => { l.left = l.right = 60; l.up = l.down = 30; });
        // With x = -z/4, the spawn points at z 10, 25 and 50 sit at x -2.5, -6.25 and -12.5.
        foreach (var z in new[] { 10f, 25f, 50f }) Point("Spawn", level, "Spawn", At(-z / 4, 0, z));
        foreach (var z in new[] { 20f, 40f }) Point("InitialS", level, "InitialS", At(-z / 4, 0, z));
        var target = Add<TargetScript>("TargetData", level, "TargetData");
        TargetActionData Step(Enums.Action type, Vector3 position, float time = 0, bool canDie = true) =>
            Point(type.ToString(), target.gameObject, null, position).AddComponent<TargetActionData>()
                .Also(a => { a.Type = type; a.Time = time; a.CanDie = canDie; });
        // The route is the step objects in this order: Spawn, Wait, Walk, Run. Each step is a
        // child point carrying its action, time and whether the target can die.
        target.Route = new[]
        {
            Step(Enums.Action.Spawn, At(0, 0, 30)),
            Step(Enums.Action.Wait, At(0, 0, 30), 10, path != "0/0/1"),
            Step(Enums.Action.Walk, At(6, 0, 30)),
            Step(Enums.Action.Run, At(15, 0, 30))
        }.Select(a => a.gameObject).ToArray();
        return level;
    }

    static GameObject Citizen()
    {
        // Citizens start inactive and tagged Citizen, with the root on the PossibleTarget layer.
        var person = Obj("tall-l", null, "Citizen", false);
        person.layer = LayerMask.NameToLayer("PossibleTarget");
        var citizen = person.AddComponent<Citizen>();
        person.AddComponent<UnityEngine.AI.NavMeshAgent>();
        person.AddComponent<Animator>();
        var box = person.AddComponent<BoxCollider>();
        // The box is 1.8 tall and centred at 0.9, so it spans from y 0 at the feet to y 1.8, and
        // is 0.5 wide and deep.
        box.center = At(0, 0.9f, 0);
        box.size = At(0.5f, 1.8f, 0.5f);
        var body = Obj("Body", person);
        // The Body child is on the separate Shootable layer, while the root keeps PossibleTarget.
        body.layer = LayerMask.NameToLayer("Shootable");
        citizen.SMR = body.AddComponent<SkinnedMeshRenderer>();
        // The mesh bounds copy the box, so the renderer and the box cover the same space.
        citizen.SMR.localBounds = new Bounds(box.center, box.size);
        // The mesh collider and its updater both start disabled, so only the box collides at
        // first.
        body.AddComponent<MeshCollider>().enabled = false;
        body.AddComponent<MeshColliderUpdate>().enabled = false;
        return person;
    }
}
