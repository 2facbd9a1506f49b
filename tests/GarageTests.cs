/*
 * Checks the bus selection scene through the example layout by calling its script's button methods
 * directly, stepping a frame wherever a scene load or Update must happen. Prices come from the
 * layout's busPrices, ownership and cash from PlayerPrefs keys such as Bus2Status and UsersCash,
 * and purchases from the Soomla stub, which pays only when marketPays is set.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests : GameTest
{
    BusSelectionScriptNew Garage() => Open<BusSelectionScriptNew>("BusSelection");

    [Fact]
    public void OpeningTheGarageShowsCashAndModesWithTheSavedModesVehicles()
    {
        // Saved mode 1 is the bike stand, so Buses must be that stand's children.
        PlayerPrefs.SetInt("UsersCash", 700);
        PlayerPrefs.SetInt("ModeSelection", 1);
        var garage = Garage();
        Assert.Equal("700", garage.cashText.text);
        Assert.True(garage.modeSelection.activeSelf && !garage.busSelectionControsl.activeSelf);
        Assert.True(Enabled<AudioSource>("Click") && Enabled<AudioSource>("BGSound"));
        Assert.Equal(garage.Players[1].GetChild(4), garage.Buses[4]);
        Assert.True(Active("EnvBusSelection(Clone)"));
        Assert.True(GameConstants.soomlaInit && SoomlaStore.Initialized);
        Assert.True(garage.VideoButton.activeSelf);
    }

    [Fact]
    public void SoundOffSilencesTheGarage()
    {
        PlayerPrefs.SetInt("Sound", 0);
        // With sound off the click must not play; a disabled AudioSource's Play does nothing.
        Garage().playClick();
        Assert.False(Enabled<AudioSource>("Click") || Enabled<AudioSource>("BGSound"));
        Assert.False(GameObject.Find("Click").GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData("BusSelection", 1, 0)]
    [InlineData("BusSelection", 2, 2)]
    [InlineData("BusSelection", 3, 5)]
    [InlineData("Level 1", 1, 0)]
    [InlineData("Level 1", 2, 2)]
    [InlineData("Level 1", 3, 5)]
    public void GraphicsSettingSetsTheQuality(string scene, int setting, int quality)
    {
        // Quality starts at 9 so the test shows the scene set it: setting 1 gives 0, 2 gives 2 and
        // 3 gives 5, in the garage and in a level alike.
        QualitySettings.SetQualityLevel(9);
        PlayerPrefs.SetInt("GraphicsControls", setting);
        Engine.Load(scene);
        Assert.Equal(quality, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ChoosingAModeSwitchesVehiclesAndMovesTheCamera()
    {
        var garage = Garage();
        garage.formulaModeBtnClicked();
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("ModeSelection"));
        Assert.Equal(garage.Players[2].GetChild(0), garage.Buses[0]);
        // Mode 2 is the formula car stand, which the layout places at x = 200.
        Assert.Equal(garage.Players[2].position, garage.cmra.transform.position);
    }

    [Fact]
    public void BrowsingShowsLockPriceAndOwnedMarksAndTheCameraFollows()
    {
        // Only vehicle 2 is marked owned, so vehicle 1 shows as locked at 1000 and vehicle 2 as
        // owned with an empty price.
        PlayerPrefs.SetInt("Bus2Status", 1);
        var garage = Garage();
        garage.seecteMode();
        garage.RightButtonDown();
        Engine.Frame();
        Assert.True(garage.Locked.activeSelf && garage.BuyButton.activeSelf && !garage.selectBtn.activeSelf);
        Assert.Equal("1000", garage.BusPriceText.text);
        Assert.Equal(garage.Buses[1].position, garage.cmra.transform.position);
        garage.RightButtonDown();
        Assert.True(garage.ownedImage.activeSelf && garage.selectBtn.activeSelf && !garage.Locked.activeSelf);
        Assert.Equal("", garage.BusPriceText.text);
    }

    [Fact]
    public void BrowsingWrapsBothWays()
    {
        var garage = Garage();
        garage.seecteMode();
        // Left from vehicle 0 wraps to vehicle 4 (price 4000), and right from there wraps back to
        // vehicle 0, which shows as owned with no saved status.
        garage.LeftButtonDown();
        Assert.Equal("4000", garage.BusPriceText.text);
        garage.RightButtonDown();
        Assert.True(garage.ownedImage.activeSelf && !garage.Locked.activeSelf);
    }

    [Fact]
    public void BuyingWithEnoughCashAsksThenTakesThePrice()
    {
        // 2500 cash buys vehicle 2 at 2000: answering no changes nothing, answering yes marks it
        // owned and leaves 500.
        PlayerPrefs.SetInt("UsersCash", 2500);
        var garage = Garage();
        garage.seecteMode();
        garage.RightButtonDown();
        garage.RightButtonDown();
        garage.BuyButtonClicked();
        Assert.True(garage.BuyDialog.activeSelf);
        garage.NoButtonClickedBuyDialog();
        Assert.False(garage.BuyDialog.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Bus2Status"));
        garage.BuyButtonClicked();
        garage.YesButtonClickedBuyDialog();
        Assert.Equal(1, PlayerPrefs.GetInt("Bus2Status"));
        Assert.Equal(500, PlayerPrefs.GetInt("UsersCash"));
        Assert.Equal("500", garage.cashText.text);
        Assert.True(garage.ownedImage.activeSelf && garage.selectBtn.activeSelf);
    }

    [Fact]
    public void TooLittleCashOpensTheNotice()
    {
        // 999 is one short of vehicle 1's price of 1000, so the notice opens instead of the buy
        // dialog and the cash stays.
        PlayerPrefs.SetInt("UsersCash", 999);
        var garage = Garage();
        garage.seecteMode();
        garage.RightButtonDown();
        garage.BuyButtonClicked();
        Assert.True(garage.NotEnoughCashDialog.activeSelf && !garage.BuyDialog.activeSelf);
        garage.OkButtonNotEnoughCash();
        Assert.True(!garage.NotEnoughCashDialog.activeSelf && garage.BuyButton.activeSelf);
        Assert.Equal(999, PlayerPrefs.GetInt("UsersCash"));
    }

    [Fact]
    public void SelectingAnOwnedVehicleSavesItAndLoadsLevelSelection()
    {
        PlayerPrefs.SetInt("Bus1Status", 1);
        var garage = Garage();
        garage.seecteMode();
        garage.RightButtonDown();
        garage.SelectButtonClicked();
        // The loading image shows at once; the scene change waits for the frame, as
        // SceneManager.LoadScene only queues it.
        Assert.True(garage.loadingimg.enabled);
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
        Assert.Equal("LevelSelection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SelectingALockedVehicleGoesToTheBuyFlow()
    {
        var garage = Garage();
        garage.seecteMode();
        garage.RightButtonDown();
        // A locked vehicle with no cash leads to the notice and no vehicle is saved; the default
        // -1 tells an unset key from vehicle 0.
        garage.SelectButtonClicked();
        Engine.Frame();
        Assert.True(garage.NotEnoughCashDialog.activeSelf);
        Assert.Equal("BusSelection", SceneManager.GetActiveScene().name);
        Assert.Equal(-1, PlayerPrefs.GetInt("SelectedBus", -1));
    }

    [Fact]
    public void UnlockingEverythingOwnsAllVehiclesOnlyWhenTheMarketPays()
    {
        var garage = Garage();
        // The first call finds the market unpaying, so nothing unlocks and the button stays; with
        // marketPays set, vehicles 1 to 4 unlock and the button hides.
        garage.unlockAllButtonClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("Bus4Status"));
        Assert.True(garage.unlockAll.activeSelf);
        SoomlaStore.marketPays = true;
        garage.unlockAllButtonClicked();
        Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(1, PlayerPrefs.GetInt("Bus" + i + "Status")));
        Assert.False(garage.unlockAll.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnItemOwnedAtStartUnlocksEverything(bool storeAlreadyInitialized)
    {
        // A balance of 1 for the lifetime item counts as owned; whether or not the store was
        // already initialized, everything must end unlocked.
        StoreInventory.balances[SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID] = 1;
        GameConstants.soomlaInit = SoomlaStore.Initialized = storeAlreadyInitialized;
        var garage = Garage();
        Assert.Equal(1, PlayerPrefs.GetInt("Bus3Status"));
        Assert.False(garage.unlockAll.activeSelf);
    }

    [Fact]
    public void WatchingTheVideoPays500()
    {
        PlayerPrefs.SetInt("UsersCash", 20);
        var garage = Garage();
        // 20 cash plus the 500 reward gives 520.
        garage.VideoButtonClicked();
        Assert.Equal(520, PlayerPrefs.GetInt("UsersCash"));
        Assert.Equal("520", garage.cashText.text);
    }

    [Fact]
    public void BackGoesFromVehiclesToModesThenToTheMainMenuAfterAnAd()
    {
        var garage = Garage();
        garage.seecteMode();
        garage.BackButtonBusClicked();
        Assert.True(garage.modeSelection.activeSelf && !garage.busSelectionControsl.activeSelf);
        // The interstitial is logged at once, and the menu loads in the frame.
        string log = Log(() => { garage.BackBtnModeClicked(); Engine.Frame(); });
        Assert.Contains("[ads] interstitial shown", log);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
