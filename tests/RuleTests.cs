/*
 * Checks the thresholds, counters and fallback branches behind the features with the same scene
 * helpers, often by setting a field directly and reading the outcome. Count tallies logged lines
 * containing a sound name, so several sounds in one Printed batch can be compared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules, branches and error paths that the features rest on.</summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Counts matching lines, not occurrences, so a line naming the sound twice counts once.
    /// </summary>
    int Count(string printed, string sound)
    {
        return printed.Split('\n').Count(line => line.Contains(sound));
    }

    [Fact]
    public void SwingThresholdsAndTheirSilence()
    {
        Load();
        // Holding -4.2 for 0.96 s right after switching on logs no swing, and -3.4 stays under the
        // low threshold. Holding -3.61 for half a second logs the low swing twice and never the
        // medium one.
        Get<AWeaponLightsaberTriple>("weapon").WeaponButton();
        Tilt(-4.2f, 0.96f);
        Assert.Equal(0, Count(Printed(), "swing"));
        Tilt(-1f, 0.1f);
        Tilt(-3.4f, 0.5f);
        Assert.Equal(0, Count(Printed(), "swing"));
        Tilt(-3.61f, 0.5f);
        string printed = Printed();
        Assert.Equal((2, 0), (Count(printed, "low swing"), Count(printed, "medium swing")));
    }

    [Fact]
    public void ExperienceLevelsUpOncePastAFullBar()
    {
        // Worked: 0.9 plus 30 points crosses the full bar, giving level 2 with the bar reset to 0
        // and no carry. A hundred single points then leave the level at 2, and only the 101st
        // reaches level 3.
        A_Experience.progressBar = 0.9f;
        A_Experience.IncreaseXp(30);
        Assert.Equal((2, 0f), (A_Experience.playerLevel, A_Experience.progressBar));
        for (int i = 0; i < 100; i++)
            A_Experience.IncreaseXp(1);
        Assert.Equal(2, A_Experience.playerLevel);
        A_Experience.IncreaseXp(1);
        Assert.Equal((3, 0f), (A_Experience.playerLevel, A_Experience.progressBar));
    }

    float ReloadTime(A_Rifle rifle)
    {
        // Empties the magazine, starts a reload and advances frames until bullets return,
        // measuring the elapsed game time.
        rifle.currentBulletsCount = 0;
        rifle.FullReload();
        float start = Time.time;
        while (rifle.currentBulletsCount == 0)
            Host.Frame();
        return Time.time - start;
    }

    [Fact]
    public void ReloadTimeAndEmptyMagazine()
    {
        Load();
        Switch(4);
        A_Rifle rifle = Get<A_Rifle>("weapon");
        // The default reload takes 1.8 s. A clip of 44100 samples at 44100 Hz lasts one second and
        // shortens it to 1 s, and reloadTimeEmpty set to 0.5 then overrides both.
        Assert.Equal(1.8f, ReloadTime(rifle), 2);
        rifle.reload = AudioClip.Create("short reload", 44100, 1, 44100, false);
        Assert.Equal(1f, ReloadTime(rifle), 2);
        rifle.reloadTimeEmpty = 0.5f;
        Assert.Equal(0.5f, ReloadTime(rifle), 2);
        Host.Run(1f);

        // Firing the last round in semi-automatic starts the reload at once. A trigger during the
        // reload logs no shot, and the magazine is full 0.5 s later, matching reloadTimeEmpty.
        rifle.currentFiremode = A_Rifle.Firemode.SemiAutomatic;
        rifle.currentBulletsCount = 1;
        rifle.DefaultFire();
        Assert.Equal((0, true), (rifle.currentBulletsCount, A_Clip.reloading));
        Printed();
        rifle.DefaultFire();
        Assert.Equal(0, Count(Printed(), "blaster shot"));
        Host.Run(0.5f);
        Assert.Equal(10, rifle.currentBulletsCount);
    }

    [Fact]
    public void FireModeSwitchSkipsOneModeWeaponsAndWrapsUnlistedModes()
    {
        Load();
        Switch(4);
        A_Switcher switcher = Get<A_Switcher>("Canvas/Switcher");
        // BoltAction is outside the switch cycle: its label shows, and one switch wraps to auto.
        // On the shotgun the switch stays on double and plays no switch sound.
        Get<A_Rifle>("weapon").currentFiremode = A_Rifle.Firemode.BoltAction;
        switcher.Refresh();
        Assert.Equal("bolt", switcher.txt.text);
        switcher.Switch();
        Assert.Equal(("auto", A_Rifle.Firemode.Automatic), (switcher.txt.text, Get<A_Rifle>("weapon").currentFiremode));
        Switch(1);
        Printed();
        switcher.Switch();
        Assert.Equal(("double", A_Rifle.Firemode.DoubleBarrelFire, 0), (switcher.txt.text, Get<A_Rifle>("weapon").currentFiremode, Count(Printed(), "sound switch")));
    }

    [Fact]
    public void VideoCooldownCountsDown()
    {
        Load();
        A_Shop_Btn_Video video = Get<A_Shop_Btn_Video>("Canvas/ShopPanel/Free/VideoBtn");
        // Worked: 45 s into the 60 s cooldown shows 0:15. At 52.3 s, 7.7 s remain, shown truncated
        // as 0:07, with the image near 7.7/60 ≈ 0.128.
        video.BtnShowVideo();
        Host.Run(45f);
        Assert.Equal("0:15", video.txt.text);
        Host.Run(7.3f);
        Assert.Equal("0:07", video.txt.text);
        Assert.InRange(video.timerImage.fillAmount, 0.12f, 0.13f);
        // At 59 s the label reads 0:01, and at 59.1 s it already resets to VIDEO with an empty
        // image.
        Host.Run(6.7f);
        Assert.Equal("0:01", video.txt.text);
        Host.Run(0.1f);
        Assert.Equal(("VIDEO", 0f), (video.txt.text, video.timerImage.fillAmount));
    }

    [Fact]
    public void RemoteListEndsAtItsFirstGap()
    {
        // Index 1 is missing, so entry 2 is never read and only entry 0 is shown and set as the
        // current bundle.
        Remote("title0=Saber Duel;bundle0=com.sample.duel;object0=Banner1;title2=Blaster Run;bundle2=com.sample.run;object2=Banner2");
        Load();
        Host.Run(3f);
        Assert.Equal(("Saber Duel", "com.sample.duel"), (Get<A_MoreGames>("Canvas/MoreGames").btnTitle.text, A_RemoteSettingsController.currentBundle));
        Assert.True(Find("Canvas/MoreGames/Banners/Banner1").activeSelf);
    }

    [Fact]
    public void AdsCounterFollowsRemoteFrequencyUntilAdsAreRemoved()
    {
        // With frequency 3, the third press shows an interstitial. With ads removed, three more
        // presses show nothing while the counter still reaches 3.
        Remote("AdsFrequency=3");
        Load();
        A_Btn button = Get<A_Btn>("Canvas/BtnShop");
        button.Btn();
        button.Btn();
        Assert.Equal(0, Count(Printed(), "ad:"));
        button.Btn();
        Assert.Equal(1, Count(Printed(), "ad: interstitial"));
        PlayerPrefs.SetInt("RemoveAds", 1);
        for (int i = 0; i < 3; i++)
            button.Btn();
        Assert.Equal((0, 3), (Count(Printed(), "ad:"), A_Btn.adsCounter));
    }

    [Fact]
    public void PurchasesStayUnpaidUntilTheStoreRecordsThem()
    {
        Load();
        // With no completed store record, 5.1 s pass without gold, the ad flag or the done mark.
        Host.Run(5.1f);
        Assert.Equal((false, 0, 0), (PurchaseManager.CheckBuyState("remove_ads_3800gold"), PlayerPrefs.GetInt("A_Shop_goldCount"), PlayerPrefs.GetInt("RemoveAds")));
        Assert.False(Find("Canvas/ShopPanel/IAP/3800/done").activeSelf);

        // After a reset the purchase is recorded before Load. It sets the flag and the mark but
        // adds no gold, unlike InAppPurchases, where the same completion after Load is part of the
        // 6150.
        Host.Reset();
        PurchaseManager.CompletePurchaseForTest("remove_ads_3800gold", false);
        Load();
        Host.Run(5.1f);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("A_Shop_goldCount"), PlayerPrefs.GetInt("RemoveAds")));
        Assert.True(Find("Canvas/ShopPanel/IAP/3800/done").activeSelf);
    }

    [Fact]
    public void ShopRefusesWhenGoldIsShort()
    {
        Load();
        Get<A_Btn>("Canvas/BtnShop").Btn();
        Get<SliderMenu>("Canvas/ShopSlider").ActiveSlideIndex = 4;
        // 799 gold is not enough for slide 4, the Blaster Rifle. Buying opens the not-enough panel
        // and leaves the gold, bought flag and price unchanged.
        Camera.main.GetComponent<A_Shop>().AddGold(799);
        Host.Frame();
        Get<Btn_Buy>("Canvas/BottomPanel/BtnBuy").BtnBuy();
        Assert.True(Find("Canvas/NotEnough").activeSelf);
        Assert.Equal(("799", 0, true), (Text("Canvas/Gold"), PlayerPrefs.GetInt("Blaster RifleBought"), Find("Canvas/BottomPanel/Price").activeSelf));
    }

    [Fact]
    public void ButtonInInfoModeOnlyClosesTheCard()
    {
        Load();
        // With the info card open, the shop button only closes the card: the weapons stay visible,
        // the shop does not open and the ads counter stays at 0.
        Get<InfoController>("Canvas/Info").ShowInfo();
        Get<A_Btn>("Canvas/BtnShop").Btn();
        Host.Frame();
        Assert.False(InfoController.infoMode);
        Assert.Equal((true, false, 0), (Find("Canvas/GameScreen/Weapons").activeSelf, Find("Canvas/ShopSlider").activeSelf, A_Btn.adsCounter));
    }
}
