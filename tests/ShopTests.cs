/*
 * Checks the skin shop: the carousel of 25 skins, the buy button's sprite and price for the
 * snapped panel, buying with coins or a rewarded ad, and the VIP pack bought or restored through
 * the stub store. OpenShopAt opens the shop and snaps it to a panel. Coins come from AddCoin ads
 * of 50 each before a buy. Store and ad results are set through Store.PayForTest and
 * Advertisement's statics before the tap that uses them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    const int Panel = 160; // 10 + the panel's width 100 + panOffset 50

    /// <summary>
    /// For a panel above 0, it drags left by the panel number times 160 plus 10 and waits a second
    /// for the snap; panel 5, for example, gives a drag of -810.
    /// </summary>
    void OpenShopAt(int panel)
    {
        Run("tap shop");
        if (panel > 0) Run($"drag {-panel * Panel - 10}", "wait 1");
    }

    // Two ads of 50 coins each.
    void EarnHundredCoins() => Run("tap AddCoin", "tap AddCoin");

    [Fact]
    public void ShopOpensCarouselWithLockedSkinsGreyAndSnapsAndCloses()
    {
        Run("tap shop");
        Assert.Contains("clip=checkAppearing", Show("ShopBall"));
        Assert.Contains("clip=blurDOWN", Show("BLUR"));
        // Skin 0 shows white and skin 1 shows grey; skin 20 is white as well.
        Assert.Equal(25, GameObject.FindGameObjectsWithTag("Ball").Length);
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show("0"));
        Assert.Contains("color=RGBA(0.5, 0.5, 0.5, 1)", Show("1"));
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show("20"));

        // A drag of -230 is about 1.44 panels, so it snaps to panel 1, with Content 160 left of
        // ScrollView.
        Run("drag -230", "wait 1");
        Assert.Equal(1, GameObject.Find("Content").GetComponent<SnapScrolling>().selectedPanID);
        Assert.Equal(-Panel, Position("Content").x - Position("ScrollView").x, 0);

        Run("tap cancel");
        Assert.Contains("clip=blurUP", Show("BLUR"));
        Assert.Contains("clip=checkDisAppearing", Show("ShopBall"));
        Assert.Contains("clip=settanim", Run("tap settings", "show sound"));
    }

    [Theory]
    [InlineData(4, "price100", 100)]
    [InlineData(5, "price200", 200)]
    [InlineData(9, "price250", 250)]
    [InlineData(14, "price300", 300)]
    [InlineData(15, "nothing", 0)]
    [InlineData(20, "vip", 0)]
    public void BuyButtonShowsWhatTheSnappedPanelCosts(int panel, string sprite, int price)
    {
        OpenShopAt(panel);
        Assert.Contains("sprite=" + sprite, Show("buy"));
        // Panels 15 to 19 turn off the buy button's collider and turn on Adv's. Every other panel
        // does the opposite.
        Assert.Contains("BoxCollider2D enabled=" + (panel >= 15 && panel < 20 ? "False" : "True"), Show("buy"));
        Assert.Contains("BoxCollider2D enabled=" + (panel >= 15 && panel < 20 ? "True" : "False"), Show("Adv"));
        if (price == 0) return;
        // Six ads give 300 coins, so each paid panel leaves 300 less its price; panel 9, for
        // example, leaves 50.
        for (int i = 0; i < 6; i++) Run("tap AddCoin");
        Run("tap buy");
        Assert.Equal((300 - price).ToString(), Pref("Coins"));
    }

    [Fact]
    public void CoinsBuySnappedSkinAndOwnedSkinIsSelected()
    {
        OpenShopAt(1);
        EarnHundredCoins();
        Run("tap buy");
        Assert.Equal("0", Pref("Coins"));
        Assert.Equal("Bought", Pref("1"));
        Assert.Equal("1", Pref("currentBall"));
        // SkinsBought goes from 1 to 2, and the bought skin becomes current with its sprite and
        // trail colour.
        Assert.Equal("2", Pref("SkinsBought"));
        Assert.Contains("sprite=ball1", Show("Player"));
        Assert.Contains("TrailRenderer color=RGBA(1, 0.96, 0.04, 1)", Show("Player"));

        // A drag of 170 returns to panel 0, where the owned skin shows "use". Using it makes skin
        // 0 current, and the button then shows "nothing".
        Run("drag 170", "wait 1");
        Assert.Contains("sprite=use", Show("buy"));
        Run("tap buy");
        Assert.Equal("0", Pref("currentBall"));
        Assert.Contains("sprite=ball0", Show("Player"));
        Assert.Contains("sprite=nothing", Show("buy"));
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        // Panel 5 costs 200, so 100 coins buy nothing and the coins, skin and current ball prefs
        // stay as they were.
        OpenShopAt(5);
        EarnHundredCoins();
        Run("tap buy");
        Assert.Equal("100", Pref("Coins"));
        Assert.Null(Pref("5"));
        Assert.Equal("0", Pref("currentBall"));
        Assert.Contains("sprite=ball0", Show("Player"));
    }

    [Fact]
    public void AdUnlocksSkinOfPanelSnappedAtTap()
    {
        // Panel 16 is in the ad range, and a finished ad unlocks, selects and whitens that skin.
        OpenShopAt(16);
        string output = Run("tap Adv");
        Assert.Contains("[ad] rewardedVideo: Finished", output);
        Assert.Equal("Bought", Pref("16"));
        Assert.Equal("16", Pref("currentBall"));
        Assert.Contains("sprite=ball16", Show("Player"));
        Assert.Contains("color=RGBA(1, 1, 1, 1)", Show("16"));
    }

    [Fact]
    public void SkippedAdUnlocksNothing()
    {
        OpenShopAt(16);
        // A skipped ad unlocks nothing. With Ready false or no network, the tap shows no ad at
        // all, and the music is playing after each tap.
        Advertisement.NextResult = ShowResult.Skipped;
        Run("tap Adv");
        Assert.Null(Pref("16"));
        Assert.Contains("playing=True", Show("music"));
        Advertisement.Ready = false;
        Assert.DoesNotContain("[ad]", Run("tap Adv"));
        Assert.Contains("playing=True", Show("music"));
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.DoesNotContain("[ad]", Run("tap Adv"));
    }

    [Fact]
    public void UnpaidStoreChangesNothing()
    {
        // The premium button and buy on panel 21 both reach the store for the VIP pack, and the
        // store declines; no pref changes and SkinsBought stays 1.
        Run("tap premium");
        Assert.Contains("[store] purchase vip_pack: unpaid", Run("tap Buying4.99"));
        Run("tap BuyingCancel");
        OpenShopAt(21);
        Assert.Contains("[store] purchase vip_pack: unpaid", Run("tap buy"));
        Assert.Null(Pref("VIP"));
        Assert.Null(Pref("21"));
        Assert.Equal("1", Pref("SkinsBought"));
    }

    [Fact]
    public void PaidVipOwnsTopSkinsAndKeepsPremiumClosed()
    {
        OpenShopAt(22);
        // The paid VIP pack saves VIP and skins 20 to 24 as Bought, which takes SkinsBought from 1
        // to 6.
        Store.PayForTest();
        Assert.Contains("[store] purchase vip_pack: paid", Run("tap buy"));
        Assert.Equal("Bought", Pref("VIP"));
        for (int i = 20; i < 25; i++) Assert.Equal("Bought", Pref(i.ToString()));
        Assert.Equal("6", Pref("SkinsBought"));
        Assert.Contains("sprite=nothing", Show("Buying4.99"));

        // After a relaunch the premium button stays inactive, and tapping Buying4.99 starts no
        // purchase.
        Start();
        Run("wait 0.1");
        Assert.Contains("active=False", Show("premium"));
        Assert.DoesNotContain("[store] purchase", Run("tap Buying4.99"));
    }

    [Fact]
    public void RestoreAsksStoreOnApplePlatformsOnly()
    {
        // The store's record of the paid pack survives DeleteAll of the prefs. Restore asks the
        // store only once the platform is IPhonePlayer, and once VIP is owned again a further tap
        // asks nothing.
        Store.PayForTest();
        Run("tap premium", "tap Buying4.99");
        PlayerPrefs.DeleteAll();
        Start();
        Run("tap settings");
        Assert.DoesNotContain("[store] restore", Run("tap restore"));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("[store] restore: vip_pack", Run("tap restore"));
        Assert.Equal("Bought", Pref("VIP"));
        Assert.DoesNotContain("[store] restore", Run("tap restore"));
    }

    [Fact]
    public void AdCoinButtonAddsFifty()
    {
        OpenShopAt(1);
        // One ad adds 50 coins and plays the coin particles.
        string output = Run("tap AddCoin");
        Assert.Contains("[ad] rewardedVideo: Finished", output);
        Assert.Contains("coins=50", output);
        Assert.Contains("playing=True", Show("CoinParticles"));
    }

    [Fact]
    public void CoinsTextFollowsSavedCoins()
    {
        // GettingCoins(5) saves 5 coins, and touching the coin at (-8, 12) then makes 6.
        GameObject.Find("coins").GetComponent<Coins>().GettingCoins(5);
        Assert.Contains("coins=5", Run("wait 0.05"));
        Assert.Equal("5", Pref("Coins"));
        StartRun();
        Assert.Contains("coins=6", Run("move -8 12", "wait 0.1"));
    }
}
