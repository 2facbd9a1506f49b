// The scenes as the example and the tests lay them out. In Unity they are scene files; here each holds
// only the objects that its scripts look up by name or bind in their fields.
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public static class Layouts
{
    /// <summary>
    /// Engine.Load calls this after clearing the previous scene's objects and before sending Awake,
    /// so every field bound below is already set when the scene's scripts wake.
    /// </summary>
    public static void Install() { Engine.layout = Build; }

    static void Build(string scene)
    {
        // The checks are independent: MainMenu gets only the exit button, LevelSelection gets
        // nothing, and BusSelection and every "Level n" also get the click, music and ads objects.
        if (scene == "MainMenu") Add<ExitOnclickScript>("ExitButton");
        if (scene == "BusSelection") Garage();
        if (scene.StartsWith("Level ")) Level();
        if (scene != "MainMenu" && scene != "LevelSelection")
        {
            Add<AudioSource>("Click");
            Add<AudioSource>("BGSound");
            Add<GoogleMobileAdsDemoScript>("Ads");
        }
    }

    static void Garage()
    {
        var s = Add<BusSelectionScriptNew>("BusSelection");
        var ui = Obj("Canvas").transform;
        s.modeSelection = Obj("ModeSelection", ui);
        s.busSelectionControsl = Obj("BusSelectionControls", ui);
        var controls = s.busSelectionControsl.transform;
        s.BuyButton = Obj("BuyButton", controls);
        s.Locked = Obj("Locked", controls);
        s.demoCoin = Obj("DemoCoin", controls);
        s.BusPriceText = Add<Text>("BusPrice", controls);
        s.ownedImage = Obj("Owned", controls);
        s.selectBtn = Obj("SelectButton", controls);
        s.leftButton = Obj("LeftButton", controls);
        s.rightButton = Obj("RightButton", controls);
        s.unlockAll = Obj("UnlockAll", ui);
        s.VideoButton = Obj("VideoButton", ui);
        s.cashText = Add<Text>("Cash", ui);
        // Both dialogs start inactive, so GameObject.Find and FindObjectsOfType skip them and all
        // their children until a script activates them.
        s.BuyDialog = Obj("BuyDialog", ui, false);
        s.NotEnoughCashDialog = Obj("NotEnoughCashDialog", ui, false);
        // Images start disabled, and the tests read their enabled flag to tell whether the picture
        // is shown.
        s.pleaseWaitimage = Image("PleaseWait", ui);
        s.loadingimg = Image("Loading", ui);
        s.cmra = Add<Camera>("Camera");
        // The tests expect vehicle 1 to cost 1000 and vehicle 4 to cost 4000, so vehicle i reads
        // index i - 1.
        s.busPrices = new[] { 1000, 2000, 3000, 4000 };
        s.Players = Vehicles(false).Select(p => p.transform).ToArray();
        // Left as five empty slots; the tests expect it to hold the five vehicles of the saved
        // mode's stand once the scene has started.
        s.Buses = new Transform[5];
    }

    static void Level()
    {
        var g = Add<GameplayScript>("Gameplay");
        // Driven vehicles are tagged Player and carry a Collider, which is what the host's enter
        // command and the parking point tests look for.
        g.players = Vehicles(true);
        g.buses = new GameObject[5];
        // Same order as the modes in Vehicles, so index m is the rival for mode m.
        g.aiEnemy = new[] { Obj("AiSportsCar"), Obj("AiBike"), Obj("AiFormulaCar") };
        g.vehiceObj = Add<VehicleManager>("VehicleManager");
        var ui = Obj("Canvas").transform;
        // The Controls setting tests read these three by index, so their order matters.
        g.GameButtons = new[] { Obj("PauseButton", ui), Obj("SteeringButtons", ui), Obj("SteeringWheel", ui) };
        g.carsControls = Obj("CarControls", ui, false);
        g.bikeControls = Obj("BikeControls", ui, false);
        // The timer texts sit under the inactive control panels, so they are reached only through
        // these fields, not by name.
        g.TimeTextCar = Add<Text>("TimeCar", g.carsControls.transform);
        g.TimeTextBike = Add<Text>("TimeBike", g.bikeControls.transform);
        g.LevelTime = 60;
        g.GameCompleteDialog = Obj("GameCompleteDialog", ui, false);
        g.GameCompleteDialog.AddComponent<GameCompleteScript>();
        g.RewardText = Add<Text>("Reward", g.GameCompleteDialog.transform);
        g.GameFailDialog = Obj("GameFailDialog", ui, false);
        g.GameFailDialog.AddComponent<GameFailScript>();
        foreach (string name in new[] { "LevelFailed", "LevelCompleted" }) Obj(name + "Text", Image(name, ui).transform, false);
        Image("PleaseWait", ui);
        Obj("Audio");
        Obj("Sounds");
        Add<AudioSource>("Turbo");
        Add<AudioSource>("buttonclick");
        for (int i = 1; i <= 3; i++) Add<parkingPiontScript>("ParkingPoint" + i).gameObject.AddComponent<Collider>();
        Add<Animator>("Crane").gameObject.AddComponent<ControlAnimation>();
    }

    // Three modes (sports car, bike, formula car), each at its stand with five vehicles at their own places.
    static GameObject[] Vehicles(bool driven)
    {
        // Stand m sits at x = 100*m and its vehicle i at x = 100*m + 10*i, z = 10, so Bike3 is at
        // (130, 0, 10); here a child's position does not follow its parent.
        return new[] { "SportsCar", "Bike", "FormulaCar" }.Select((mode, m) =>
        {
            var player = Obj(mode);
            player.transform.position = new Vector3(100 * m, 0, 0);
            for (int i = 0; i < 5; i++)
            {
                var vehicle = Obj(mode + i, player.transform);
                vehicle.transform.position = new Vector3(100 * m + 10 * i, 0, 10);
                if (!driven) continue;
                vehicle.tag = "Player";
                vehicle.AddComponent<Collider>();
            }
            return player;
        }).ToArray();
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Every call makes a new GameObject, so two Adds with one name give two objects and
    /// GameObject.Find returns the first active one.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Image Image(string name, Transform parent)
    {
        var image = Add<Image>(name, parent);
        image.enabled = false;
        return image;
    }
}
