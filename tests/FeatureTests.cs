/*
 * Exercises each player-facing feature end to end inside a built scene. A test loads the scene,
 * reaches objects by their hierarchy path and calls the same button and event methods the UI uses.
 * It then advances simulated time with Host.Run or Host.Frame before asserting. Sound, vibration,
 * animation, ad and link side effects are checked through Printed, which the tests treat as
 * holding only what was logged since the previous call, so a bare Printed() call discards earlier
 * output. Static state such as A_Experience.progressBar and PlayerPrefs is read straight after the
 * actions that change it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each thing the game offers, started the way the game starts it.</summary>
public class FeatureTests : SceneTest
{
    [Fact]
    public void Lightsaber()
    {
        Load();
        AWeaponLightsaberTriple saber = Get<AWeaponLightsaberTriple>("weapon");
        // The first press ignites the centre blade. Within 0.2 s its fill reaches 1, the
        // controller is active and the tip changes to the swing prompt.
        saber.WeaponButton();
        Host.Run(0.2f);
        Assert.Equal((1f, true, "make a swing"), (saber.Blade.fillAmount, saber.GetComponent<AWeaponController>().IsActive, Text("Canvas/Tips")));
        Assert.Contains("saber on\nBlade: plays saber hum (loop)\ntorch on\n", Printed());
        // A second press extends the side blades, checked here on the second one after a full
        // second.
        saber.WeaponButton();
        Host.Run(1f);
        Assert.Equal(1f, saber.SideBlades[1].fillAmount);
        // Four one-frame tilts step the acceleration through -3.6, -3.9 and -4.2 and back to -1.
        // The log must show the low, medium and hard swing sounds in that order, then the torch
        // flash and a 100 ms vibration. The first completed swing grants 0.01 of the experience
        // bar and hides the tip.
        Tilt(-3.6f, Host.deltaTime);
        Tilt(-3.9f, Host.deltaTime);
        Tilt(-4.2f, Host.deltaTime);
        Tilt(-1f, Host.deltaTime);
        Assert.Matches("low swing.*\n.*medium swing.*\n.*hard swing.*\ntorch off\ntorch on\nvibrate 100 ms\n", Printed());
        Assert.Equal(0.01f, A_Experience.progressBar, 4);
        Assert.False(Find("Canvas/Tips").activeSelf);
        // Resting at -1 for 0.8 s and then clearing the log sets up a jump straight to -4.2 in one
        // frame. The anchored pattern requires that only the hard swing sound plays, not the two
        // lower ones.
        Tilt(-1f, 0.8f);
        Printed();
        Tilt(-4.2f, Host.deltaTime);
        Assert.Matches("^.*hard swing.*\ntorch off\ntorch on\nvibrate 100 ms\n$", Printed());
        // A third press switches the saber off, and after 0.2 s both the centre and side blades
        // must be empty and the controller inactive.
        saber.WeaponButton();
        Host.Run(0.2f);
        Assert.Equal((0f, 0f, false), (saber.Blade.fillAmount, saber.SideBlades[0].fillAmount, saber.GetComponent<AWeaponController>().IsActive));
    }

    [Fact]
    public void LightsaberColour()
    {
        Load();
        // On first load the colour palette and its button are open, and the tip asks for a colour.
        Assert.True(Find("Canvas/ColorizeLeft/ArtColorizeController/Colors").activeSelf && Find("Canvas/BtnColorizeLeft").activeSelf);
        Assert.Equal("Choose the Color", Text("Canvas/Tips"));
        // Passing the Red swatch image makes all three blades take exactly that image's colour,
        // and the palette closes afterwards.
        Get<ArtColorizeController>("Canvas/ColorizeLeft/ArtColorizeController").btnColor(Get<Image>("Canvas/ColorizeLeft/ArtColorizeController/Colors/Red"));
        Color red = Get<Image>("Canvas/ColorizeLeft/ArtColorizeController/Colors/Red").color;
        AWeaponLightsaberTriple saber = Get<AWeaponLightsaberTriple>("weapon");
        Assert.Equal(new[] { red, red, red }, new[] { saber.Blade.color, saber.SideBlades[0].color, saber.SideBlades[1].color });
        Assert.False(Find("Canvas/ColorizeLeft/ArtColorizeController/Colors").activeSelf);
    }

    [Fact]
    public void Melee()
    {
        Load();
        // From a fresh Load, one step of Switch lands on the Fire Sword, a melee weapon.
        Switch(1);
        AWeaponMelee sword = Get<AWeaponMelee>("weapon");
        Assert.Equal("Fire Sword", Text("Canvas/Title"));
        // Turning the sword on shows its first effect object and starts the looping flame sound
        // within 0.6 s.
        sword.WeaponButton();
        Host.Run(0.6f);
        Assert.True(sword.GetComponent<AWeaponController>().IsActive && sword.fxs[0].activeSelf);
        Assert.Contains("plays flames (loop)", Printed());
        // The same tilt sequence as the saber maps to the sword's swish, swing and hit sounds, and
        // again yields 0.01 experience.
        Tilt(-3.6f, Host.deltaTime);
        Tilt(-3.9f, Host.deltaTime);
        Tilt(-4.2f, Host.deltaTime);
        Tilt(-1f, Host.deltaTime);
        Assert.Matches("sword swish.*\n.*sword swing.*\n.*sword hit.*\nvibrate 100 ms\n", Printed());
        Assert.Equal(0.01f, A_Experience.progressBar, 4);
        Tilt(-1f, 0.8f);
        Printed();
        Tilt(-4.2f, Host.deltaTime);
        Assert.Matches("^.*sword hit.*\nvibrate 100 ms\n$", Printed());
        // Switching off takes effect within the call itself, with no frame advanced.
        sword.WeaponButton();
        Assert.False(sword.GetComponent<AWeaponController>().IsActive || sword.fxs[0].activeSelf);
        Assert.Contains("stops flames", Printed());
    }

    [Fact]
    public void ForceLightning()
    {
        Load();
        Switch(2);
        AWeaponForceLightning force = Get<AWeaponForceLightning>("weapon");
        Host.Run(0.3f);
        // Pressing shows the first of three lightning shots at once. A second press a frame later
        // does not restart the cycle, which advances one shot every 0.1 s and wraps from the third
        // back to the first.
        force.WeaponButtonDown();
        bool[] Shots() => force.lightningShots.Select(s => s.activeSelf).ToArray();
        Assert.Equal(new[] { true, false, false }, Shots());
        Host.Frame();
        force.WeaponButtonDown();
        Host.Run(0.1f);
        Assert.Equal(new[] { false, true, false }, Shots());
        Host.Run(0.1f);
        Assert.Equal(new[] { false, false, true }, Shots());
        Host.Run(0.1f);
        Assert.Equal(new[] { true, false, false }, Shots());
        // While the button is held, at least one of the secondary shot set is also visible.
        Assert.Contains(force.lightningShots2, s => s.activeSelf);
        Host.Run(0.8f);
        // Holding longer still leaves the bar at 0.01, and the start sound appears exactly once
        // despite the two presses.
        Assert.Equal(0.01f, A_Experience.progressBar, 4);
        Assert.Single(Printed().Split('\n'), l => l.EndsWith("sound lightning start"));
        // After release the bar is unchanged, so the hold grants experience once. The loop stops,
        // and then the end sound plays, in that order.
        force.WeaponButtonUp();
        Host.Run(1.2f);
        Assert.Equal(0.01f, A_Experience.progressBar, 4);
        Assert.Contains("stops lightning loop\nForceLightning(Clone): sound lightning end", Printed());
    }

    [Fact]
    public void ForceBuff()
    {
        Load();
        Switch(3);
        A_WeaponSimulatorForceBuff buff = Get<A_WeaponSimulatorForceBuff>("weapon");
        // Holding for just over a second turns on the buff effect and torch, plays the loop and
        // gives 0.01 experience. Releasing for the same time reverses all of it without adding
        // experience.
        buff.ButtonDown();
        Host.Run(1.02f);
        Assert.True(buff.fx.activeSelf);
        Assert.Equal(0.01f, A_Experience.progressBar, 4);
        Assert.Contains("torch on\nForceBuff(Clone): plays buff loop\n", Printed());
        buff.ButtonUp();
        Host.Run(1.02f);
        Assert.False(buff.fx.activeSelf);
        Assert.Equal(0.01f, A_Experience.progressBar, 4);
        Assert.Contains("torch off\nForceBuff(Clone): stops buff loop\nForceBuff(Clone): sound buff off", Printed());
    }

    [Fact]
    public void Rifle()
    {
        Load();
        Switch(4);
        A_Rifle rifle = Get<A_Rifle>("weapon");
        // The resting rotation of the graphic is saved so that the recoil after one shot can be
        // detected.
        Quaternion rest = rifle.GetComponent<AWeaponController>().graphicTransform.localRotation;
        // One shot in the default automatic mode takes the counter from 10 to 9 and activates the
        // first pooled effect. It also spawns a muzzle flash beside the smoke and sparks
        // particles.
        rifle.DefaultFire();
        Host.Frame();
        Assert.Equal("9", Text("Canvas/Clip/charge"));
        Assert.True(rifle.fxObjsQueue[0].activeSelf);
        Assert.NotEqual(rest, rifle.GetComponent<AWeaponController>().graphicTransform.localRotation);
        string shot = Printed();
        Assert.Contains("Smoke: particles\nSparks: particles", shot);
        Transform muzzle = rifle.fxSpawnedObjs[0].transform.parent;
        // Lists the child names of the transform that the first spawned effect is parented to,
        // used to see whether the flash object is still there.
        string Muzzle() => string.Join(",", Enumerable.Range(0, muzzle.childCount).Select(i => muzzle.GetChild(i).name));
        Assert.Contains("Flash(Clone)", Muzzle());
        // The clip fill shows a partly used magazine, strictly between empty and full.
        Assert.InRange(Get<A_Clip>("Canvas/Clip").fill.fillAmount, 0.01f, 0.99f);
        // In automatic mode the remaining shots fire on their own within 1.1 s. The empty clip
        // starts reloading, and the ten shots have added 0.1 to the bar, 0.01 each.
        Host.Run(1.1f);
        Assert.Equal("0", Text("Canvas/Clip/charge"));
        Assert.True(A_Clip.reloading);
        Assert.Equal(0.1f, A_Experience.progressBar, 3);
        Assert.False(rifle.fxObjsQueue[0].activeSelf);
        // Another 1.7 s completes the reload: the label and counter are back at 10, the fill is
        // full and the flash is gone from the muzzle.
        Host.Run(1.7f);
        Assert.Equal(("10", 10, false), (Text("Canvas/Clip/charge"), rifle.currentBulletsCount, A_Clip.reloading));
        Assert.Equal(1f, Get<A_Clip>("Canvas/Clip").fill.fillAmount);
        Assert.DoesNotContain("Flash(Clone)", Muzzle());

        // One switch moves from automatic to single fire. The second trigger comes right after the
        // first and the third after 0.5 s, yet only 2 of the 10 rounds are spent, so one of the
        // three calls fires nothing.
        Get<A_Switcher>("Canvas/Switcher").Switch();
        rifle.DefaultFire();
        rifle.DefaultFire();
        Host.Run(0.5f);
        rifle.DefaultFire();
        Assert.Equal(8, rifle.currentBulletsCount);

        // Switch(1) now yields an A_Rifle rather than the melee weapon it gave in Melee, so the
        // step counts from the current weapon.
        Switch(1);
        A_Rifle shotgun = Get<A_Rifle>("weapon");
        Host.Run(0.5f);
        // One trigger call on the shotgun logs its blast twice and empties the magazine, which
        // refills to 2 within a further second.
        shotgun.DefaultFire();
        Host.Run(0.5f);
        Assert.Equal(0, shotgun.currentBulletsCount);
        Assert.Equal(2, Printed().Split('\n').Count(l => l.EndsWith("shotgun blast 1")));
        Host.Run(1f);
        Assert.Equal(2, shotgun.currentBulletsCount);
    }

    [Fact]
    public void FireMode()
    {
        Load();
        Switch(4);
        A_Switcher switcher = Get<A_Switcher>("Canvas/Switcher");
        // The labels cycle from auto to single, double and back to auto, and the rifle's mode
        // after three switches is Automatic again.
        Assert.Equal("auto", switcher.txt.text);
        string labels = "";
        for (int i = 0; i < 3; i++)
        {
            switcher.Switch();
            labels += switcher.txt.text + " ";
        }
        Assert.Equal("single double auto ", labels);
        Assert.Equal(A_Rifle.Firemode.Automatic, Get<A_Rifle>("weapon").currentFiremode);
    }

    [Fact]
    public void WeaponSwitch()
    {
        Load();
        WeaponSwitcher switcher = Get<WeaponSwitcher>("Canvas/WeaponSwitcher");
        // Switching left from the lightsaber wraps to the Frag Grenade, leaving one weapon object
        // under the holder. Two right switches go back to the lightsaber and on to the Fire Sword,
        // updating the title text at once.
        switcher.SwitchLeft();
        Host.Frame();
        Assert.Equal(("Frag Grenade", 1), (AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().title, Find("Canvas/GameScreen/Weapons").transform.childCount));
        switcher.SwitchRight();
        Assert.Equal("Lightsaber", Text("Canvas/Title"));
        switcher.SwitchRight();
        Assert.Equal("Fire Sword", AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().title);
    }

    [Fact]
    public void Experience()
    {
        // The stored level 4 and half-full bar are loaded into the level label and energy bar.
        // Adding 60 experience overflows the bar: the level becomes 5 and is saved, and the bar
        // resets to 0 with no remainder kept. The cheat then raises the label to 105.
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetFloat("Bar", 0.5f);
        Load();
        Assert.Equal(("4", 0.5f), (Text("Canvas/Experience/Level"), Get<_2dxFX_EnergyBar>("Canvas/Experience/Bar").BarProgress));
        A_Experience.IncreaseXp(60);
        Host.Frame();
        Assert.Equal(("5", 0f, 5), (Text("Canvas/Experience/Level"), Get<_2dxFX_EnergyBar>("Canvas/Experience/Bar").BarProgress, PlayerPrefs.GetInt("Level")));
        Get<A_Experience>("Canvas/Experience").IncreaseXpCheat();
        Host.Frame();
        Assert.Equal("105", Text("Canvas/Experience/Level"));
    }

    [Fact]
    public void LevelLock()
    {
        Load();
        Switch(3);
        // ForceBuff carries a lock overlay naming level 3 while the player is below it. After the
        // static level is raised, switching seven more steps (the shop slider holds seven slides)
        // rebuilds a weapon with no LevelLock child.
        Assert.Equal("required level 3", Text("Canvas/GameScreen/Weapons/ForceBuff(Clone)/LevelLock/Text"));
        A_Experience.playerLevel = 3;
        Switch(7);
        Assert.Null(Find("weapon").transform.Find("LevelLock"));
    }

    [Fact]
    public void Tips()
    {
        Load();
        Assert.Equal("Lightsaber", Text("Canvas/Title"));
        // The tip's alpha animates over time, so half a second changes it. After GotIt on the
        // lightsaber the tip shows again for the sword, and going back to the lightsaber hides it.
        float alpha = Get<Text>("Canvas/Tips").color.a;
        Host.Run(0.5f);
        Assert.NotEqual(alpha, Get<Text>("Canvas/Tips").color.a);
        Get<TipsController>("Canvas/Tips").GotIt();
        Switch(1);
        Assert.True(Find("Canvas/Tips").activeSelf);
        Get<WeaponSwitcher>("Canvas/WeaponSwitcher").SwitchLeft();
        Host.Frame();
        Assert.False(Find("Canvas/Tips").activeSelf);
    }

    [Fact]
    public void InfoCard()
    {
        Load();
        Switch(4);
        InfoController info = Get<InfoController>("Canvas/Info");
        // The first press enters info mode and fills the card from the rifle's data, shows the
        // rifle stats and plays the weapons panel animation. The description is compared with
        // carriage returns removed.
        info.Btn();
        Assert.True(InfoController.infoMode);
        Assert.Equal(("Blaster Rifle", "An automatic energy rifle.\n"), (info.weaponTitle.text, info.weaponDescription.text.Replace("\r", "")));
        Assert.Equal(("Automatic Semi-Automatic Double-Barrel", "600 BPM", "300 M/S", "10"), (string.Join(" ", info.firemodes.Select(t => t.text)), info.rate.text, info.velocity.text, info.magazine.text));
        Assert.True(info.RifleStats.activeSelf && !info.MeleeStats.activeSelf);
        Assert.Contains("Weapons: animation WeaponToInfo", Printed());
        // Moving the scroll bar halfway drops the more-info button's top anchor to 0, and
        // scrolling back to 0 restores 0.2.
        info.scrollbar.value = 0.5f;
        info.ScrollRectUpdate();
        Assert.Equal(0f, info.moreInfoButton.anchorMax.y);
        info.scrollbar.value = 0f;
        info.ScrollRectUpdate();
        Assert.Equal(0.2f, info.moreInfoButton.anchorMax.y);
        info.Btn();
        Assert.False(InfoController.infoMode);
        Assert.Contains("Weapons: animation WeaponBack", Printed());

        // Two steps from the rifle reach the grenade, whose fuse reads 4. Giving it a timer object
        // makes Refresh report a timer bomb instead. Two more steps reach a melee weapon, whose
        // stats replace the grenade panel.
        Switch(2);
        info.Refresh();
        Assert.Equal(("Grenade", "Frag", "4"), (info.GrenadeClass.text, info.GrenadeType.text, info.GrenadeFuse.text));
        Get<Grenade>("weapon").timer = Find("Canvas/Glitch");
        info.Refresh();
        Assert.Equal(("Bomb", "Timer"), (info.GrenadeClass.text, info.GrenadeType.text));
        Switch(2);
        info.Refresh();
        Assert.True(info.MeleeStats.activeSelf && !info.GrenadeStats.activeSelf);

        // Answer supplies the choice for the next dialog. "ALWAYS GO" opens the weapon's article
        // and is remembered, so the following call prints no dialog at all.
        Answer("ALWAYS GO");
        info.BtnGoToWiki();
        Assert.Contains("pressed ALWAYS GO\nopen https://en.wikipedia.org/wiki/Fire_Sword", Printed());
        Answer("2");
        info.BtnGoToWiki();
        Assert.DoesNotContain("dialog", Printed());
    }

    [Fact]
    public void Shop()
    {
        Load();
        // Opening the shop builds seven slides, with the owned lightsaber first showing Take
        // instead of a price.
        Get<A_Btn>("Canvas/BtnShop").Btn();
        Host.Frame();
        SliderMenu slider = Get<SliderMenu>("Canvas/ShopSlider");
        Assert.Equal(7, slider.Slides.Count);
        Assert.Equal(("Lightsaber", true), (Text("Canvas/BottomPanel/WeaponTitle"), Find("Canvas/BottomPanel/Take").activeSelf));
        // Slide 1, the Fire Sword, shows a cost of 300 and hides Take.
        slider.ActiveSlideIndex = 1;
        Host.Frame();
        Assert.Equal(("Fire Sword", "300", false, true), (Text("Canvas/BottomPanel/WeaponTitle"), Text("Canvas/BottomPanel/Price/Cost"), Find("Canvas/BottomPanel/Take").activeSelf, Find("Canvas/BottomPanel/Price").activeSelf));
        // Worked: 500 gold minus the 300 price leaves 200. The purchase is stored under the title
        // followed by "Bought", and Take appears.
        Camera.main.GetComponent<A_Shop>().AddGold(500);
        Btn_Buy buy = Get<Btn_Buy>("Canvas/BottomPanel/BtnBuy");
        buy.BtnBuy();
        Host.Frame();
        Assert.Equal(("200", 1, true), (Text("Canvas/Gold"), PlayerPrefs.GetInt("Fire SwordBought"), Find("Canvas/BottomPanel/Take").activeSelf));
        // A second press takes the weapon. After 0.6 s one slide object is left, the sword is the
        // enabled current weapon and its slide is scaled to 3.
        buy.BtnBuy();
        Host.Run(0.6f);
        Assert.Single(slider.Slides, s => s != null);
        Assert.Equal("Fire Sword", AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().title);
        Assert.True(Get<AWeaponMelee>("weapon").enabled && Get<AWeaponController>("weapon").enabled);
        Assert.Equal(3f, slider.Slides[1].transform.localScale.x);
    }

    [Fact]
    public void NotEnoughPanel()
    {
        Load();
        A_ShopNotEnoughtPanel panel = Get<A_ShopNotEnoughtPanel>("Canvas/NotEnough");
        // Buy coins and get free coins each close the panel and open the shop on its paid or free
        // tab respectively, and the shop animator plays Appear.
        Camera.main.GetComponent<A_Shop>().ShowNotEnoughtMessage();
        Host.Frame();
        panel.Btn_BuyCoins();
        Assert.Equal((false, true, false), (Find("Canvas/ShopPanel/Free").activeSelf, Find("Canvas/ShopPanel/Shop").activeSelf, panel.gameObject.activeSelf));
        Camera.main.GetComponent<A_Shop>().ShowNotEnoughtMessage();
        panel.Btn_GetFreeCoins();
        Assert.Equal((true, false, false), (Find("Canvas/ShopPanel/Free").activeSelf, Find("Canvas/ShopPanel/Shop").activeSelf, panel.gameObject.activeSelf));
        Assert.Contains("ShopAnimator: animation Appear", Printed());
    }

    [Fact]
    public void RewardedVideo()
    {
        Load();
        A_Shop_Btn_Video video = Get<A_Shop_Btn_Video>("Canvas/ShopPanel/Free/VideoBtn");
        Assert.Equal("VIDEO", video.txt.text);
        // A watched video pays a random amount from 25 to 500, shows it in the income message and
        // starts a 60 s cooldown displayed as 0:59.
        video.BtnShowVideo();
        Host.Frame();
        int gold = PlayerPrefs.GetInt("A_Shop_goldCount");
        Assert.InRange(gold, 25, 500);
        Assert.Equal(gold.ToString(), Text("Canvas/GameScreen/Message(Clone)/Message_Panel/Bottom/Income/Count"));
        Assert.Equal("0:59", video.txt.text);
        // Pressing during the cooldown pays nothing. After the cooldown, with no network, the
        // press only shows the no internet message.
        video.BtnShowVideo();
        Assert.Equal(gold, PlayerPrefs.GetInt("A_Shop_goldCount"));
        Host.Run(60f);
        Application.internetReachability = NetworkReachability.NotReachable;
        video.BtnShowVideo();
        Host.Frame();
        Assert.Equal(gold, PlayerPrefs.GetInt("A_Shop_goldCount"));
        Assert.Equal("No internet", Text("Canvas/GameScreen/Message(Clone)/Message_Panel/Header/TitleText"));
    }

    [Fact]
    public void InAppPurchases()
    {
        Load();
        // Worked: 3800 + 650 + 1700 = 6150 gold, plus the ad removal flag. Removing ads marks the
        // bundle done, hides its price and the no-IAP notice, deletes the ad banner and collapses
        // the more-games button.
        PurchaseManager.CompletePurchaseForTest("remove_ads_3800gold", false);
        PurchaseManager.CompletePurchaseForTest("650gold", true);
        PurchaseManager.CompletePurchaseForTest("1700gold", true);
        Host.Frame();
        Assert.Equal((6150, 1), (PlayerPrefs.GetInt("A_Shop_goldCount"), PlayerPrefs.GetInt("RemoveAds")));
        Assert.True(Find("Canvas/ShopPanel/IAP/3800/done").activeSelf);
        Assert.False(Find("Canvas/ShopPanel/IAP/3800/Costs").activeSelf || Find("Canvas/ShopPanel/IAP/noIAP").activeSelf);
        Assert.Null(root.transform.Find("Canvas/AdBanner"));
        Assert.Equal(0f, Find("Canvas/MoreGames").transform.localScale.x);
        // The purchase object is cloned and the original destroyed. A further 650 completion must
        // then add 650 only once: 6150 + 650 = 6800.
        GameObject purchases = Find("Canvas/IAPFunction");
        Object.Instantiate(purchases, purchases.transform.parent);
        Object.Destroy(purchases);
        Host.Frame();
        PurchaseManager.CompletePurchaseForTest("650gold", true);
        Assert.Equal(6800, PlayerPrefs.GetInt("A_Shop_goldCount"));
    }

    [Fact]
    public void Inventory()
    {
        Load();
        // Adding slide 2 to the inventory from the shop stores one slot named ForceLightning.
        // After the shop closes and the inventory re-initialises, the inventory slider holds one
        // slide titled Force Lightning.
        Get<A_Btn>("Canvas/BtnShop").Btn();
        Get<SliderMenu>("Canvas/ShopSlider").ActiveSlideIndex = 2;
        Get<A_Inventory>("Canvas/Inventory").Btn_AddToInventoryInShop();
        Get<A_Btn>("Canvas/BtnCloseShop").Btn();
        Get<A_Inventory>("Canvas/Inventory").Initialization();
        Host.Frame();
        Assert.Equal((1, "ForceLightning"), (PlayerPrefs.GetInt("InventoryCount"), PlayerPrefs.GetString("InventorySlot_1")));
        Assert.Single(Get<SliderMenu>("Canvas/InventorySlider").Slides);
        Assert.Equal("Force Lightning", Text("Canvas/BottomPanel/WeaponTitle"));
    }

    [Fact]
    public void Promotion()
    {
        // Remote takes semicolon-separated key=value pairs, with numbered entries for each
        // promoted game. After 3 s the button shows entry 1 with its banner, a tip and hue 0.6 on
        // the small saber. Opening it prints a link built from its bundle.
        Remote("title0=Saber Duel;bundle0=com.sample.duel;hue0=0.3;object0=Banner1;title1=Blaster Run;bundle1=com.sample.run;hue1=0.6;object1=Banner2");
        Load();
        Host.Run(3f);
        A_MoreGames moreGames = Get<A_MoreGames>("Canvas/MoreGames");
        Assert.Equal(("Blaster Run", "https://play.google.com/store/apps/details?id=com.sample.run"), (moreGames.btnTitle.text, moreGames.link));
        Assert.True(Find("Canvas/MoreGames/Banners/Banner2").activeSelf && moreGames.tips.gameObject.activeSelf);
        Assert.Equal(0.6f, Get<_2dxFX_HSV>("Canvas/MoreGames/SmallSaber/Blade")._HueShift);
        moreGames.MoreGames();
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.sample.run", Printed());
        // Three seconds later entry 0 is shown. Once it too has been opened, the button falls back
        // to the default title and banner with no tip.
        Host.Run(3f);
        Assert.Equal("Saber Duel", moreGames.btnTitle.text);
        moreGames.MoreGames();
        Host.Run(3f);
        Assert.Equal(("More games", false), (moreGames.btnTitle.text, moreGames.tips.gameObject.activeSelf));
        Assert.True(Find("Canvas/MoreGames/Banners/DefaultBanner").activeSelf);
        // Turning promotion off through remote settings hides the button and its banners, requests
        // a banner ad at the top and lowers the game screen's top anchor to 0.9.
        Remote("Off=true;ShowAdmobBanner=true;PrepareScreenForAdmobBanner=true");
        Host.Run(4f);
        Assert.Equal((0f, false), (Find("Canvas/MoreGames").transform.localScale.x, Find("Canvas/MoreGames/Banners").activeSelf));
        Assert.Contains("ad: banner at Top", Printed());
        Assert.Equal(0.9f, Get<RectTransform>("Canvas/GameScreen").anchorMax.y);
    }

    [Fact]
    public void Buttons()
    {
        Load();
        // Opening the shop hides the weapons and shows the slider. Closing reverses this, removes
        // the Hint object, shows an interstitial and plays the top panel's Disappear. Back hides
        // the current weapon.
        Get<A_Btn>("Canvas/BtnShop").Btn();
        Host.Frame();
        Assert.False(Find("Canvas/GameScreen/Weapons").activeSelf);
        Assert.True(Find("Canvas/ShopSlider").activeSelf);
        Get<A_Btn>("Canvas/BtnCloseShop").Btn();
        Host.Frame();
        Assert.Equal((true, false), (Find("Canvas/GameScreen/Weapons").activeSelf, Find("Canvas/ShopSlider").activeSelf));
        Assert.Null(root.transform.Find("Canvas/Hint"));
        Assert.Contains("ad: AdMob interstitial\nTopPanel: animation Disappear", Printed());
        Get<A_Btn>("Canvas/BtnBack").Btn();
        Assert.False(AWeaponController.CurrentWeapon.activeSelf);
    }

    [Fact]
    public void RateAndMoreGames()
    {
        Load();
        // Answer "1" opens the market page and stores rated as 1. LATER leaves it at 0, while
        // declining stores 1 without opening anything. More games opens the developer page.
        Answer("1");
        Get<BtnRate>("Canvas/BtnRate").RateThisGame();
        Assert.Contains("open market://details?id=com.samplestudio.weaponsimulator", Printed());
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        PlayerPrefs.SetInt("rated", 0);
        Answer("LATER");
        Get<BtnRate>("Canvas/BtnRate").RateThisGame();
        Assert.Equal(0, PlayerPrefs.GetInt("rated"));
        Answer("no, thanks");
        Get<BtnRate>("Canvas/BtnRate").RateThisGame();
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.DoesNotContain("open", Printed());
        Get<BtnMoreGames>("Canvas/BtnMoreGames").MoreGames();
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Sample%20Studio", Printed());
    }

    [Fact]
    public void Messages()
    {
        Load();
        A_Message message = Camera.main.GetComponent<A_Message>();
        Sprite coin = new Sprite();
        // The income overload fills the title, text and amount and uses the given sprite object
        // itself.
        message.ShowIncomeMessage("Income", "Gold", 25, coin);
        Assert.Equal(("Income", "Gold", "25"), (Text("Canvas/GameScreen/Message(Clone)/Message_Panel/Header/TitleText"), Text("Canvas/GameScreen/Message(Clone)/Message_Panel/MainText"), Text("Canvas/GameScreen/Message(Clone)/Message_Panel/Bottom/Income/Count")));
        Assert.Same(coin, Get<Image>("Canvas/GameScreen/Message(Clone)/Message_Panel/Bottom/Income/Img").sprite);
        // After 3.1 s a second message from the button-label overload shows OK and hides the
        // amount.
        Host.Run(3.1f);
        message.ShowIncomeMessage("Offline", "No connection", "OK");
        Assert.Equal("OK", Text("Canvas/GameScreen/Message(Clone)/Message_Panel/Bottom/AcceptBtn/txt"));
        Assert.False(Find("Canvas/GameScreen/Message(Clone)/Message_Panel/Bottom/Income/Count").activeSelf);
    }

    [Fact]
    public void Fades()
    {
        Load();
        // After 1.5 s the info button has fully disintegrated and is transparent.
        Host.Run(1.5f);
        Assert.True(Get<A_Desintegration2dObj>("Canvas/Info").isDesintegrated);
        Assert.True(Get<Image>("Canvas/Info").color.a <= 0f);
        A_Desintegration2dObj logo = Get<A_Desintegration2dObj>("Canvas/Logo");
        // With the delay the logo is untouched at 0.4 s, fully gone with isDesintegrated set by
        // 1.8 s, and DefaultAppear restores it within 1.2 s.
        logo.DefaultDisappearWithDelay();
        Host.Run(0.4f);
        Assert.Equal(0f, logo.GetComponent<_2dxFX_DesintegrationFX>().Desintegration);
        Host.Run(1.4f);
        Assert.Equal((1f, true), (logo.GetComponent<_2dxFX_DesintegrationFX>().Desintegration, logo.isDesintegrated));
        logo.DefaultAppear();
        Host.Run(1.2f);
        Assert.Equal((0f, false), (logo.GetComponent<_2dxFX_DesintegrationFX>().Desintegration, logo.isDesintegrated));
        Image hint = Get<Image>("Canvas/Hint");
        // Samples the hint's alpha over 150 frames. It must reach 0 at some point and end above
        // 0.5, so it comes back after vanishing.
        float lowest = 1, last = 0;
        for (int i = 0; i < 150; i++, Host.Frame())
            (lowest, last) = (System.Math.Min(lowest, hint.color.a), hint.color.a);
        Assert.True(lowest <= 0 && last > 0.5f);
    }

    [Fact]
    public void Start()
    {
        // Builds the scene without Load so that Ads can be disabled before the first frame.
        // GameController must then hold it as MadController and turn it back on.
        root = Scene.Build();
        GameObject ads = Find("Ads");
        ads.SetActive(false);
        Host.Frame();
        Assert.Same(ads, Camera.main.GetComponent<GameController>().MadController);
        Assert.True(ads.activeSelf);
    }

    [Fact]
    public void ScreenEffects()
    {
        Load();
        // The background starts scaled to 1.1. Tilting right turns the weapons to between -30 and
        // -1 degrees about y, shifts the background pivot past centre and keeps the glow near 1,
        // and the glitch overlay turns itself off within 0.5 s.
        Assert.Equal(1.1f, Find("Canvas/GameScreen/Background").transform.localScale.x, 3);
        Input.acceleration = new Vector3(1, 0, 0);
        Find("Canvas/Glitch").SetActive(true);
        Host.Run(0.5f);
        Assert.InRange(Find("Canvas/GameScreen/Weapons").transform.localEulerAngles.y, -30f, -1f);
        Assert.InRange(Get<RectTransform>("Canvas/GameScreen/Background").pivot.x, 0.51f, 1f);
        Assert.InRange(Find("Canvas/GameScreen/Glow").transform.localScale.y, 0.9f, 1.1f);
        Assert.False(Find("Canvas/Glitch").activeSelf);
        // A 1920x1200 screen scales the canvas by 1.5. Dismissing the tip plays the hidden
        // button's Appear, and switching weapon plays its Disappear.
        Host.SetScreen(1920, 1200);
        Assert.Equal(1.5f, Find("Canvas").transform.localScale.y);
        Get<TipsController>("Canvas/Tips").GotIt();
        Host.Frame();
        Assert.Contains("BtnHidden: animation Appear", Printed());
        Switch(1);
        Assert.Contains("BtnHidden: animation Disappear", Printed());
    }
}
