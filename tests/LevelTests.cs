/*
 * Checks the level scenes as the example lays them out: which stand, vehicle, rival and controls
 * the saved settings turn on, the countdown from the layout's 60 seconds to failure, completion
 * through the three parking points, and the end dialogs' buttons. Time passes only through Wait
 * and Engine.Frame, 30 frames to a game second while timeScale is 1.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    GameplayScript Level(int n = 1) => Open<GameplayScript>("Level " + n);

    [Fact]
    public void LevelStartsWithTheSavedVehicleItsRivalAndCarControls()
    {
        // Mode defaults to 0, the sports car, so stand 0 and rival 0 are on, and SelectedBus 2
        // turns on only that stand's third child.
        PlayerPrefs.SetInt("SelectedBus", 2);
        var level = Level();
        Assert.True(Active("Env1(Clone)"));
        Assert.Equal(new[] { true, false, false }, level.players.Select(p => p.activeSelf));
        Assert.Equal(new[] { false, false, true, false, false }, level.buses.Select(b => b.activeSelf));
        Assert.Equal(level.players[0].transform.GetChild(2).gameObject, level.buses[2]);
        Assert.Equal(new[] { true, false, false }, level.aiEnemy.Select(p => p.activeSelf));
        Assert.True(level.carsControls.activeSelf && !level.bikeControls.activeSelf && level.vehiceObj.enabled);
    }

    [Theory]
    [InlineData(2, "ENv2")]
    [InlineData(3, "Env3")]
    [InlineData(4, "ENv4Trees")]
    [InlineData(10, "Env5")]
    public void EachLevelPlacesItsEnvironment(int n, string environment)
    {
        Level(n);
        Assert.True(Active(environment + "(Clone)"));
    }

    [Fact]
    public void BikeModeRidesWithBikeControlsAndItsOwnTimer()
    {
        PlayerPrefs.SetInt("ModeSelection", 1);
        var level = Level();
        Assert.True(level.players[1].activeSelf && level.aiEnemy[1].activeSelf && level.bikeControls.activeSelf);
        Assert.False(level.carsControls.activeSelf || level.vehiceObj.enabled);
        // 45 frames take 1.5 s off 60, leaving 58.5, shown as 0 : 58.
        Wait(1.5f);
        Assert.Equal("0 : 58", level.TimeTextBike.text);
    }

    [Theory]
    [InlineData(1, false, false, true)]
    [InlineData(2, true, true, false)]
    [InlineData(3, false, false, false)]
    public void ControlsSettingChoosesTheGameButtons(int controls, bool first, bool second, bool third)
    {
        // GameButtons are pause, steering buttons and steering wheel in that order: setting 1
        // shows only the wheel, 2 the first two, 3 none.
        PlayerPrefs.SetInt("Controls", controls);
        Assert.Equal(new[] { first, second, third }, Level().GameButtons.Select(b => b.activeSelf));
    }

    [Fact]
    public void SoundOffSilencesTheLevelAndItsTurbo()
    {
        PlayerPrefs.SetInt("Sound", 0);
        var level = Level();
        // With sound off, the boost still turns on, but the disabled turbo source stays silent.
        Assert.False(Enabled<AudioSource>("Click") || Enabled<AudioSource>("BGSound") || Active("Audio"));
        level.BoostBtn(true);
        Assert.True(VehicleNitro.boost);
        Assert.False(GameObject.Find("Turbo").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TimerCountsDownThenFailsTheLevel()
    {
        var level = Level();
        // 315 frames: 60 - 10.5 = 49.5, shown as 0 : 49; 50 more seconds run the time out.
        Wait(10.5f);
        Assert.Equal("0 : 49", level.TimeTextCar.text);
        Wait(50);
        Assert.True(Enabled<Image>("LevelFailed") && Active("LevelFailedText"));
        // The failure then unfolds in steps: please-wait replaces the failure image, an
        // interstitial follows, then the fail dialog opens, the game buttons hide and timeScale is
        // 0.
        Wait(2);
        Assert.True(Enabled<Image>("PleaseWait") && !Enabled<Image>("LevelFailed"));
        Assert.Contains("[ads] interstitial shown", Log(() => Wait(1)));
        Wait(1);
        Assert.True(level.GameFailDialog.activeSelf && !level.GameButtons[0].activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimerHoldsWhilePaused()
    {
        var level = Level();
        PauseMenuScript.isGamePaused = true;
        // 61 seconds pass while paused, yet the timer text is never written and the level never
        // fails.
        Wait(61);
        Assert.Equal("", level.TimeTextCar.text);
        Assert.False(Enabled<Image>("LevelFailed"));
    }

    [Fact]
    public void PassingEveryParkingPointCompletesTheLevelWithItsReward()
    {
        PlayerPrefs.SetInt("UsersCash", 100);
        var level = Level();
        // buses[0] is a driven vehicle tagged Player, so its collider counts at each point.
        var player = level.buses[0].GetComponent<Collider>();
        foreach (var point in Object.FindObjectsOfType<parkingPiontScript>()) Engine.Trigger(point.gameObject, player);
        Engine.Frame();
        Assert.True(Enabled<Image>("LevelCompleted"));
        // 100 cash plus the 500 reward gives 600, and completing level 1 raises totalLevels to 2.
        Wait(4.5f);
        Assert.True(level.GameCompleteDialog.activeSelf && !Enabled<Image>("PleaseWait"));
        Assert.Equal("500", level.RewardText.text);
        Assert.Equal(600, PlayerPrefs.GetInt("UsersCash"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void ParkingPointCountsOnlyThePlayerOnlyOnceAndOnlyInThisLevel()
    {
        var level = Level();
        var point = GameObject.Find("ParkingPoint1");
        // The rival is untagged and does not count; the player counts once per point, one point of
        // three does not finish, and loading another level resets the counter to 0.
        Engine.Trigger(point, level.aiEnemy[0].AddComponent<Collider>());
        Assert.Equal(0, GameplayScript.counter);
        Engine.Trigger(point, level.buses[0].GetComponent<Collider>());
        Engine.Trigger(point, level.buses[0].GetComponent<Collider>());
        Assert.Equal(1, GameplayScript.counter);
        Wait(5);
        Assert.False(level.GameCompleteDialog.activeSelf);
        Level(2);
        Assert.Equal(0, GameplayScript.counter);
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNoOther()
    {
        // Completing level 1 with 3 already unlocked must leave totalLevels at 3 rather than 2.
        PlayerPrefs.SetInt("totalLevels", 3);
        Level().ShowGameComplete();
        Assert.Equal(3, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void NitroBoostsAndPlaysTurbo()
    {
        var level = Level();
        var turbo = GameObject.Find("Turbo").GetComponent<AudioSource>();
        level.BoostBtn(true);
        Assert.True(VehicleNitro.boost && turbo.isPlaying);
        level.BoostBtn(false);
        Assert.False(VehicleNitro.boost || turbo.isPlaying);
    }

    [Theory]
    [InlineData(false, "NextButtonClicked", 1, "[scene] Level 2 loaded")]
    [InlineData(false, "NextButtonClicked", 10, "[scene] BusSelection loaded")]
    [InlineData(false, "HomeButtonClicked", 1, "[scene] MainMenu loaded")]
    [InlineData(false, "restartButtonClicked", 1, "[scene] Level 1 loaded")]
    [InlineData(false, "missionbuttonclicked", 1, "[scene] LevelSelection loaded")]
    [InlineData(false, "garageButtonClicked", 1, "[scene] BusSelection loaded")]
    [InlineData(false, "rateusbutton", 1, "[url] https://store.example/app/rate opened")]
    [InlineData(false, "moreapps", 1, "[url] https://store.example/developer/more-apps opened")]
    [InlineData(true, "RestartButtonClicked", 1, "[scene] Level 1 loaded")]
    [InlineData(true, "HomeButtonClicked", 1, "[ads] interstitial shown\n[scene] MainMenu loaded")]
    public void DialogButtonsLeadOn(bool failed, string button, int n, string expected)
    {
        // Each case opens the dialog paused (timeScale 0) and calls one button; a scene load must
        // restore timeScale 1, a link leaves it 0; Next on level 10 leads to the garage.
        PlayerPrefs.SetInt("CurrentLevel", n);
        var level = Level(n);
        var dialog = failed ? level.GameFailDialog : level.GameCompleteDialog;
        dialog.SetActive(true);
        Time.timeScale = 0;
        var script = dialog.GetComponent<MonoBehaviour>();
        string log = Log(() => { script.GetType().GetMethod(button).Invoke(script, null); Engine.Frame(); });
        Assert.Contains(expected, log);
        Assert.Equal(expected.Contains("[scene]") ? 1 : 0, Time.timeScale);
    }

    [Fact]
    public void CraneAnimatesWhileThePointerIsDown()
    {
        Level();
        var crane = Object.FindObjectOfType<ControlAnimation>();
        crane.pointerDownPlayDown();
        Engine.Frame();
        Assert.True(crane.craneAnim.enabled);
        crane.pointerUpPlayUp();
        Engine.Frame();
        Assert.False(crane.craneAnim.enabled);
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        // GameTest does not reset Engine.quit, so the test clears it itself.
        Engine.quit = false;
        Open<ExitOnclickScript>("MainMenu").quitOnClick();
        Assert.True(Engine.quit);
    }
}
