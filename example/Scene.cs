/*
 * Creates every object as a RectTransform child with its components, and fills their fields while
 * the root is inactive. Because of that, no script wakes until Build ends by activating the root.
 * Objects hidden with Hidden stay off after that, like the prefabs and the panels that code turns
 * on later. Weapons is called twice to give the switcher and the shop separate weapon sets. Slider
 * builds the two scrolling menus that share the bottom panel and the box and raycast prefabs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's screen in code as the scene would: the objects, their components and the
/// references the scripts read. Prefabs wait under an inactive holder, as assets do; the scene wakes
/// (Awake, OnEnable) when Build activates it, and its first frame runs Start.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Every object gets a RectTransform, even ones outside the canvas, and its components are
    /// added in the given order; while the root is inactive, adding them runs no Awake.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        foreach (Type type in types)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// T is added first and the extra types after it; the return value is the T on the new object.
    /// </summary>
    static T Add<T>(string name, Transform parent, params Type[] more) where T : Component
    {
        return Obj(name, parent, [typeof(T), .. more]).GetComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "", params Type[] more)
    {
        Text label = Add<Text>(name, parent, more);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Clears the object's own active flag, so it stays off when the root is activated and only
    /// wakes when something enables it.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static AudioClip Clip(string name, float seconds = 0.5f)
    {
        // Mono at 44100 Hz, so the default half second is 22050 samples and a 2-second clip is
        // 88200.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        // Names are numbered from 1: Clips("low swing", 2) gives low swing 1 and low swing 2.
        for (int i = 0; i < count; i++)
            clips[i] = Clip(name + " " + (i + 1));
        return clips;
    }

    /// <summary>The info card shows a stat's row, the Text's grandparent.</summary>
    static Text Stat(string name, Transform parent)
    {
        // Stat("Rate", X) builds X/Rate/Value/Text and returns that Text.
        return Label("Text", Obj("Value", Obj(name, parent).transform).transform);
    }

    static GameObject Weapon(string title, int cost, string description, Transform parent, Type type)
    {
        // The object's name is the title without spaces, e.g. FireSword, and that is the name
        // paths use. Each weapon carries AWeaponController, its own script and an AudioSource.
        GameObject go = Obj(title.Replace(" ", ""), parent, typeof(AWeaponController), type, typeof(AudioSource));
        AWeaponController controller = go.GetComponent<AWeaponController>();
        controller.title = title;
        controller.unlockCost = cost;
        controller.description = description;
        controller.descriptionSourceLink = "https://en.wikipedia.org/wiki/" + title.Replace(" ", "_");
        // graphicTransform is the weapon's Image child; the rifle later hangs its muzzle under it
        // by that name.
        controller.graphicTransform = Obj("Image", go.transform).transform;
        return go;
    }

    static GameObject[] Shots(string name, int count, Transform parent)
    {
        GameObject[] shots = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Shots are named from 0 (Shot0 to Shot2), each hidden, with a Core child holding the
            // LineRenderer.
            shots[i] = Hidden(Obj(name + i, parent));
            Obj("Core", shots[i].transform, typeof(LineRenderer));
        }
        return shots;
    }

    static GameObject[] Weapons(Transform parent)
    {
        // Builds seven weapons in the order they are returned; the lightsaber costs 0 and the rest
        // have unlock costs from 200 to 800.
        GameObject saber = Weapon("Lightsaber", 0, "A blade of plasma held by a hilt.", parent, typeof(AWeaponLightsaberTriple));
        AWeaponLightsaberTriple triple = saber.GetComponent<AWeaponLightsaberTriple>();
        triple.Blade = Add<Image>("Blade", saber.transform, typeof(AudioSource));
        triple.SideBlades = [Add<Image>("SideBlade1", saber.transform), Add<Image>("SideBlade2", saber.transform)];
        (triple.sndOn, triple.sndOnSides, triple.sndOff, triple.sndIdle) = (Clip("saber on"), Clip("side blades on"), Clip("saber off"), Clip("saber hum", 2f));
        (triple.lowSwings, triple.mediumSwings, triple.hardSwings) = (Clips("low swing", 2), Clips("medium swing", 2), Clips("hard swing", 2));

        GameObject sword = Weapon("Fire Sword", 300, "A sword wrapped in flames.", parent, typeof(AWeaponMelee));
        AWeaponMelee melee = sword.GetComponent<AWeaponMelee>();
        (melee.sndIdle, melee.sndOn, melee.sndOff, melee.startSilence) = (Clip("flames", 2f), Clip("flames on"), Clip("flames off"), 0.5f);
        (melee.lowSwings, melee.mediumSwings, melee.hardSwings) = (Clips("sword swish", 2), Clips("sword swing", 2), Clips("sword hit", 2));
        melee.fxs = [Obj("Flames", sword.transform)];

        GameObject lightning = Weapon("Force Lightning", 500, "Lightning cast from the fingertips.", parent, typeof(AWeaponForceLightning));
        AWeaponForceLightning force = lightning.GetComponent<AWeaponForceLightning>();
        (force.startFire, force.loopFire, force.endFire, force.fireSpeed) = (Clip("lightning start"), Clip("lightning loop", 2f), Clip("lightning end"), 0.3f);
        (force.lightningColorStart, force.lightningColorEnd) = (new Color(0.6f, 0.8f, 1f), Color.white);
        // Three Shot objects and two Pair objects, all built hidden.
        force.lightningShots = Shots("Shot", 3, lightning.transform);
        force.lightningShots2 = Shots("Pair", 2, lightning.transform);
        // The AudioSource starts with the loop clip already set.
        lightning.GetComponent<AudioSource>().clip = force.loopFire;

        GameObject buff = Weapon("Force Buff", 400, "A shield of force around the body.", parent, typeof(A_WeaponSimulatorForceBuff));
        A_WeaponSimulatorForceBuff aura = buff.GetComponent<A_WeaponSimulatorForceBuff>();
        (aura.on, aura.loop, aura.off, aura.flashlight) = (Clip("buff on"), Clip("buff loop", 2f), Clip("buff off"), true);
        aura.fx = Hidden(Obj("Aura", buff.transform));
        // The level lock sits inside the buff weapon, with 3 in requaredLevel and its own Text.
        A_LevelBlockingPanel levelLock = Add<A_LevelBlockingPanel>("LevelLock", buff.transform);
        levelLock.requaredLevel = 3;
        levelLock.txt = Label("Text", levelLock.transform);

        GameObject blaster = Weapon("Blaster Rifle", 800, "An automatic energy rifle.", parent, typeof(A_Rifle));
        A_Rifle rifle = blaster.GetComponent<A_Rifle>();
        // Three modes, as many as the Mode rows the info card gets later.
        rifle.firemodes = [A_Rifle.Firemode.Automatic, A_Rifle.Firemode.SemiAutomatic, A_Rifle.Firemode.DoubleBarrelFire];
        (rifle.RateOfFire, rifle.countOfBulletsInBurst, rifle.bulletSpeed, rifle.chaoticQueue) = (600, 10, 300, false);
        (rifle.shots, rifle.autoFireLoop, rifle.autoFireEnd, rifle.reload, rifle.outOfAmmo) = (Clips("blaster shot", 2), Clip("blaster loop", 2f), Clip("blaster tail"), Clip("blaster reload", 2.3f), Clip("click"));
        // Found by name under the weapon's Image child, so the muzzle moves with the graphic.
        Transform muzzle = Obj("muzzle", blaster.transform.Find("Image")).transform;
        rifle.fxObjs = [Obj("Smoke", muzzle, typeof(ParticleSystem))];
        rifle.fxObjsNoClearing = [Obj("Sparks", muzzle, typeof(ParticleSystem))];
        rifle.fxObjsQueue = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three bullet objects are queued hidden, each with an HSV effect whose _Alpha starts
            // at 0.
            rifle.fxObjsQueue[i] = Hidden(Obj("Bullet" + i, muzzle, typeof(_2dxFX_HSV), typeof(A_BlasterBullet)));
            rifle.fxObjsQueue[i].GetComponent<_2dxFX_HSV>()._Alpha = 0;
        }
        // The flash carries an A_ObjDestroyer with lifeTime 0.3.
        rifle.fxSpawnedObjs = [Hidden(Obj("Flash", muzzle, typeof(A_ObjDestroyer)))];
        rifle.fxSpawnedObjs[0].GetComponent<A_ObjDestroyer>().lifeTime = 0.3f;

        // The shotgun reuses A_Rifle with one mode, a burst of 2 and its own clip in shotReload;
        // fields not set here keep their defaults.
        GameObject shotgun = Weapon("Double Barrel", 600, "A shotgun with two barrels side by side.", parent, typeof(A_Rifle));
        A_Rifle barrels = shotgun.GetComponent<A_Rifle>();
        barrels.firemodes = [A_Rifle.Firemode.DoubleBarrelFire];
        (barrels.countOfBulletsInBurst, barrels.bulletSpeed, barrels.shots, barrels.shotReload) = (2, 250, Clips("shotgun blast", 1), Clip("shotgun reload", 1.2f));

        GameObject grenade = Weapon("Frag Grenade", 200, "A hand grenade with a timed fuse.", parent, typeof(Grenade));
        // No timer is set, so by Grenade's rule it explodes countdown seconds after the throw,
        // here 4.
        grenade.GetComponent<Grenade>().countdown = 4;
        return [saber, sword, lightning, buff, blaster, shotgun, grenade];
    }

    /// <summary>
    /// The bottom panel's WeaponTitle, Price, Price/Cost and Take are looked up by name, so they
    /// must exist before this runs; Build creates them first. The slider is returned hidden, and
    /// callers reach it as the content's parent.
    /// </summary>
    static ContentInitializer Slider(string name, Transform parent, GameObject[] prefabs, GameObject box, GameObject raycast, Transform bottom, GameObject top)
    {
        GameObject slider = Obj(name, parent, typeof(SliderMenu), typeof(ScrollRect));
        slider.GetComponent<SliderMenu>().SlideSize = new Vector2(400, 600);
        ContentInitializer content = Add<ContentInitializer>("Content", slider.transform);
        (content.prefabs, content.boxprefab, content.ContentRaycast, content.TopPanel) = (prefabs, box, raycast, top);
        (content.title, content.Price, content.TakeTxt, content.BottomPanel) = (bottom.Find("WeaponTitle").GetComponent<Text>(), bottom.Find("Price").gameObject, bottom.Find("Take").gameObject, bottom.gameObject);
        content.TxtGold = bottom.Find("Price/Cost").GetComponent<Text>();
        Hidden(slider);
        return content;
    }

    /// <summary>Builds the scene and wakes it; the caller runs the frames.</summary>
    public static GameObject Build()
    {
        Application.identifier = "com.samplestudio.weaponsimulator";
        // The root is a plain GameObject kept inactive until the last line of Build, so everything
        // added under it waits to wake.
        GameObject root = Hidden(new GameObject("Scene"));
        // Prefabs stays inactive after the root wakes, so nothing under it runs.
        Transform prefabs = Hidden(Obj("Prefabs", root.transform)).transform;
        // Weapons for the switcher, plus a second, same-named set for the shop; a path search
        // meets the first set first.
        GameObject[] weaponPrefabs = Weapons(prefabs);
        GameObject[] shopPrefabs = Weapons(Obj("ShopPrefabs", prefabs).transform);
        // Box and Raycast are prefabs handed to both sliders.
        GameObject box = Obj("Box", prefabs);
        Add<Image>("img", box.transform);
        GameObject raycast = Obj("Raycast", prefabs, typeof(Image));
        // The message prefab carries an A_ObjDestroyer with lifeTime 3. Its panel's children are
        // named MainText, TitleText, Count, Img and txt at fixed paths.
        GameObject message = Obj("Message", prefabs, typeof(A_ObjDestroyer));
        message.GetComponent<A_ObjDestroyer>().lifeTime = 3;
        Transform panel = Obj("Message_Panel", message.transform).transform;
        Label("MainText", panel);
        Label("TitleText", Obj("Header", panel).transform);
        Transform income = Obj("Income", Obj("Bottom", panel).transform).transform;
        Label("Count", income);
        Add<Image>("Img", income);
        Label("txt", Obj("AcceptBtn", panel.Find("Bottom"), typeof(Button)).transform);

        GameObject ads = Obj("Ads", root.transform, typeof(MAdController), typeof(MADProvider));
        // The camera object holds GameController and its helpers. AWeaponController,
        // A_ShopAnimator and A_ShopButtons fetch them with Camera.main.GetComponent, so they must
        // stay on this object.
        GameObject cam = Obj("MainCamera", root.transform, typeof(Camera), typeof(GameController), typeof(a_ConfBasicFunction), typeof(A_Shop), typeof(A_Animation), typeof(A_Message));
        GameController game = cam.GetComponent<GameController>();
        game.iadManager = ads.GetComponent<MAdController>();
        cam.GetComponent<A_Message>().prefab = message;
        Transform canvas = Obj("Canvas", root.transform, typeof(ResolutionCorrecter)).transform;
        Transform screen = Obj("GameScreen", canvas).transform;
        Obj("Background", screen, typeof(Image), typeof(ScreenToAccelerometer));
        Obj("Glow", screen, typeof(Image), typeof(SizeChanger));
        GameObject weapons = Obj("Weapons", screen, typeof(Animation), typeof(WeaponAnimator), typeof(ObjectRotateByAccelerometer));
        // The switcher gets the Weapons object as its parent and the first weapon set as its
        // prefabs.
        WeaponSwitcher switcher = Add<WeaponSwitcher>("WeaponSwitcher", canvas);
        (switcher.weaponsParent, switcher.prefabs) = (weapons.transform, weaponPrefabs);
        (game.GameScreen, game.weaponAnimation) = (screen, weapons.GetComponent<Animation>());
        game.titleOfWeapons = Label("Title", canvas);
        // The tips label is built hidden; AWeaponController.OnEnable turns it off and on for each
        // weapon, so TipsController.OnEnable runs again.
        game.tipsOfWeapons = Label("Tips", canvas, "", typeof(Outline), typeof(TipsController));
        Hidden(game.tipsOfWeapons.gameObject);
        // TopBar and BottomBar, each with an Animation, are the objects listed in objForDissapear.
        game.objForDissapear = [Add<Animation>("TopBar", canvas), Add<Animation>("BottomBar", canvas)];
        game.btnConf = Obj("BtnConf", canvas, typeof(Animation));

        A_Clip clip = Add<A_Clip>("Clip", canvas);
        clip.fill = Add<Image>("Fill", clip.transform);
        Label("charge", clip.transform);
        // The mode switcher is built hidden and stored in game.switcher, while the clip display
        // stays active.
        A_Switcher modes = Add<A_Switcher>("Switcher", canvas);
        (modes.txt, modes.snd) = (Label("Label", modes.transform), Clip("switch"));
        (game.clip, game.switcher) = (clip.gameObject, Hidden(modes.gameObject));

        A_Experience experience = Add<A_Experience>("Experience", canvas);
        (experience.experienceBar, experience.levelCount) = (Add<_2dxFX_EnergyBar>("Bar", experience.transform), Label("Level", experience.transform));
        game.experienceController = experience.gameObject;

        game.ColorizeLeft = Obj("ColorizeLeft", canvas);
        ArtColorizeController colorizer = Add<ArtColorizeController>("ArtColorizeController", game.ColorizeLeft.transform);
        colorizer.colorMenu = Obj("Colors", colorizer.transform);
        // Three colour buttons, each an Image whose colour btnColor later reads; the menu is
        // hidden until btnShowColorizeMenu.
        foreach ((string name, Color color) in new[] { ("Red", new Color(1, 0.2f, 0.2f)), ("Green", new Color(0.2f, 1, 0.2f)), ("Blue", new Color(0.2f, 0.4f, 1)) })
            Add<Image>(name, colorizer.colorMenu.transform, typeof(Button)).color = color;
        Hidden(colorizer.colorMenu);
        game.btnColorizeLeft = Hidden(Obj("BtnColorizeLeft", canvas, typeof(Button)));

        InfoController info = Add<InfoController>("Info", canvas, typeof(Image), typeof(A_Desintegration2dObj));
        info.weaponsParent = weapons;
        info.weaponCard = Obj("WeaponCard", info.transform, typeof(Animation));
        info.characteristicsPanel = Obj("Characteristics", info.transform, typeof(Animation));
        (info.weaponTitle, info.weaponDescription) = (Label("WeaponTitle", info.weaponCard.transform), Label("Description", info.weaponCard.transform));
        info.scrollbar = Add<Scrollbar>("Scrollbar", info.weaponCard.transform);
        // Only MoreInfo gets non-centre anchors, with a max of (1, 0.2), so Show prints anchors
        // for it.
        info.moreInfoButton = Obj("MoreInfo", info.weaponCard.transform).GetComponent<RectTransform>();
        info.moreInfoButton.anchorMax = new Vector2(1, 0.2f);
        // Each stat is a row whose Text is two levels down. The rifle gets rate, velocity,
        // magazine and three mode rows, the grenade gets class, type and fuse, and MeleeStats has
        // none.
        info.RifleStats = Obj("RifleStats", info.characteristicsPanel.transform);
        (info.rate, info.velocity, info.magazine) = (Stat("Rate", info.RifleStats.transform), Stat("Velocity", info.RifleStats.transform), Stat("Magazine", info.RifleStats.transform));
        info.firemodes = [Stat("Mode0", info.RifleStats.transform), Stat("Mode1", info.RifleStats.transform), Stat("Mode2", info.RifleStats.transform)];
        info.MeleeStats = Obj("MeleeStats", info.characteristicsPanel.transform);
        info.GrenadeStats = Obj("GrenadeStats", info.characteristicsPanel.transform);
        (info.GrenadeClass, info.GrenadeType, info.GrenadeFuse) = (Stat("Class", info.GrenadeStats.transform), Stat("Type", info.GrenadeStats.transform), Stat("Fuse", info.GrenadeStats.transform));
        game.infoController = info;

        A_Shop shop = cam.GetComponent<A_Shop>();
        // The gold label that A_Shop.Refresh writes.
        shop.goldCount = Label("Gold", canvas);
        shop.TopPanel = Obj("TopPanel", canvas, typeof(Animation));
        shop.shopPanel = Obj("ShopPanel", canvas, typeof(A_ShopButtons));
        GameObject iap = Obj("IAP", shop.shopPanel.transform);
        shop.shopPanel.GetComponent<A_ShopButtons>().IAPPanel = iap;
        // The remove-ads button's children Costs, USD, Gold and RemoveAdsTxt are plain objects;
        // its done child starts hidden.
        GameObject removeAds = Obj("3800", iap.transform, typeof(Button));
        foreach (string part in new[] { "Costs", "USD", "Gold", "RemoveAdsTxt" })
            Obj(part, removeAds.transform);
        Hidden(Obj("done", removeAds.transform));
        Obj("noIAP", iap.transform);
        A_ShopAnimator tabs = Add<A_ShopAnimator>("ShopAnimator", canvas, typeof(Animation));
        (tabs.Free, tabs.Shop) = (Obj("Free", shop.shopPanel.transform), Obj("Shop", shop.shopPanel.transform));
        A_Shop_Btn_Video video = Add<A_Shop_Btn_Video>("VideoBtn", tabs.Free.transform, typeof(Image), typeof(Animation));
        (video.txt, video.timerImage) = (Label("Text", video.transform), Add<Image>("Timer", video.transform));
        // Hidden until A_Shop.ShowNotEnoughtMessage activates it.
        shop.notEnoughtPanel = Hidden(Obj("NotEnough", canvas, typeof(A_ShopNotEnoughtPanel)));

        // The bottom panel and its named children are made before either Slider call reads them.
        Transform bottom = Obj("BottomPanel", canvas, typeof(Animation)).transform;
        Label("WeaponTitle", bottom);
        Label("Cost", Obj("Price", bottom).transform);
        Obj("Take", bottom);
        // Both sliders share the box, raycast, bottom panel and top panel; the shop one holds the
        // second weapon set and the inventory starts with none.
        ContentInitializer shopContent = Slider("ShopSlider", canvas, shopPrefabs, box, raycast, bottom, shop.TopPanel);
        ContentInitializer inventoryContent = Slider("InventorySlider", canvas, [], box, raycast, bottom, shop.TopPanel);
        Btn_Buy buy = Add<Btn_Buy>("BtnBuy", bottom);
        // The buy button knows both contents, shop first.
        buy.ContentObjects = [shopContent, inventoryContent];
        // InventoryObject is the inventory slider itself, the content's parent.
        A_Inventory inventory = Add<A_Inventory>("Inventory", canvas);
        (inventory.InventoryObject, inventory.Slides, inventory.btn_Buy) = (inventoryContent.transform.parent.gameObject, inventoryContent.gameObject, buy);

        GameObject promo = Obj("MoreGames", canvas, typeof(A_RemoteSettingsController), typeof(A_MoreGames));
        A_MoreGames moreGames = promo.GetComponent<A_MoreGames>();
        moreGames.link = "https://play.google.com/store/apps/developer?id=Sample%20Studio";
        (moreGames.smoothChange, moreGames.appearInTime) = (true, 0.9f);
        moreGames.btnTitle = Label("Title", promo.transform, "More games", typeof(A_Desintegration2dObj));
        A_Desintegration2dObj fade = moreGames.btnTitle.GetComponent<A_Desintegration2dObj>();
        (fade.doNotDissapearOnStart, fade.isText, fade.speed) = (true, true, 0.02f);
        moreGames.tips = Label("Tips", promo.transform, "NEW");
        LightsaberSmall small = Add<LightsaberSmall>("SmallSaber", promo.transform, typeof(AudioSource), typeof(AWeaponController));
        // Its AWeaponController is disabled before the scene wakes, so that OnEnable doesn't run
        // and the small saber doesn't become CurrentWeapon or change the title.
        small.GetComponent<AWeaponController>().enabled = false;
        small.Blade = Add<Image>("Blade", small.transform, typeof(_2dxFX_HSV));
        (small.sndOn, small.sndOff, small.GetComponent<AudioSource>().clip) = (Clip("small saber on"), Clip("small saber off"), Clip("small saber hum", 2f));
        Transform banners = Obj("Banners", promo.transform, typeof(Animation)).transform;
        A_RemoteSettingsController remote = promo.GetComponent<A_RemoteSettingsController>();
        // The default banner starts on and the other two start hidden; the Banners object is what
        // needToOff lists.
        remote.currentObject = Obj("DefaultBanner", banners);
        Hidden(Obj("Banner1", banners));
        Hidden(Obj("Banner2", banners));
        (remote.gameScreen, remote.mgButton, remote.ls, remote.needToOff) = (screen.GetComponent<RectTransform>(), moreGames, small, [banners.gameObject]);
        remote.remoteKeys = ["title", "bundle", "hue", "object"];

        A_ShopIAPFunction purchases = Add<A_ShopIAPFunction>("IAPFunction", canvas);
        (purchases.remoteSettingsController, purchases.adsObjects) = (remote, [Obj("AdBanner", canvas)]);

        GameObject hint = Obj("Hint", canvas, typeof(Image), typeof(A_Desintegration2dObj));
        (hint.GetComponent<A_Desintegration2dObj>().auto, hint.GetComponent<A_Desintegration2dObj>().doNotDissapearOnStart) = (true, true);
        A_Desintegration2dObj logo = Add<A_Desintegration2dObj>("Logo", canvas, typeof(_2dxFX_DesintegrationFX));
        (logo.defaultIsTransparent, logo.doNotDissapearOnStart, logo.delay) = (false, true, 0.5f);
        // The open button lists Weapons in needToOffObjs and the shop slider in needToOnObjs. The
        // close button lists them the other way round, adds the inventory to the off list and puts
        // the hint in the destroy list.
        A_Btn openShop = Add<A_Btn>("BtnShop", canvas);
        (openShop.needToOffObjs, openShop.needToOnObjs, openShop.showAd) = ([weapons], [shopContent.transform.parent.gameObject], true);
        A_Btn closeShop = Add<A_Btn>("BtnCloseShop", canvas);
        (closeShop.needToOffObjs, closeShop.needToOnObjs, closeShop.needToDestroyObjs) = ([shopContent.transform.parent.gameObject, inventory.InventoryObject], [weapons], [hint]);
        (closeShop.showAd, closeShop.onlyAdmob, closeShop.hideTopPanel) = (true, true, true);
        A_Btn back = Add<A_Btn>("BtnBack", canvas);
        back.offCurrentWeapon = true;
        game.btnBack = back.gameObject;
        Add<BtnRate>("BtnRate", canvas);
        Add<BtnMoreGames>("BtnMoreGames", canvas);
        Add<HiddenButtonBehavior>("BtnHidden", canvas, typeof(Animation));
        Add<FixFixer>("FixFixer", canvas).obj = [Obj("Glitch", canvas)];

        // Activating the root wakes every active object below it in one step, running Awake and
        // OnEnable; Start waits for the first frame the caller runs.
        root.SetActive(true);
        return root;
    }
}
