/*
 * Builds every object of the game scene in code, as the callback Game.Start passes to Host.Scene.
 * Build first sets which physics layers ignore each other, then creates the manager object, ground
 * and clouds. It then makes the spear, helmet, heart, blood and buster templates through
 * Host.Prefab, fills the skin lists, and adds the player, the two enemy templates, the camera and
 * the UI. Components are wired by setting their fields directly, so each field a script reads must
 * be set here. Small helpers create plain objects, UI nodes, labels, colliders and stickman bodies
 * at given local positions and layers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the game's scene in code, as Unity would load it from the scene and prefab assets, which
/// are not written: art is a blank placeholder, sounds are empty clips.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // Layers are found by name, so these names must exist in the project's layer settings;
        // Unity returns -1 for an unknown name.
        int player = LayerMask.NameToLayer("Player"), enemy = LayerMask.NameToLayer("Enemy"), heart = LayerMask.NameToLayer("Heart");
        int playerBullet = LayerMask.NameToLayer("PlayerBullet"), enemyBullet = LayerMask.NameToLayer("EnemyBullet");
        int onlyGround = LayerMask.NameToLayer("CollisionOnlyGround");
        // Spears pass through their own side and other spears: player spears ignore the player and
        // every spear layer, enemy spears ignore enemies, enemy spears and hearts, so only player
        // spears can touch a heart.
        Physics2D.IgnoreLayerCollision(playerBullet, player);
        Physics2D.IgnoreLayerCollision(playerBullet, playerBullet);
        Physics2D.IgnoreLayerCollision(playerBullet, enemyBullet);
        Physics2D.IgnoreLayerCollision(enemyBullet, enemy);
        Physics2D.IgnoreLayerCollision(enemyBullet, enemyBullet);
        Physics2D.IgnoreLayerCollision(enemyBullet, heart);
        // The loop runs from 1 up to and including the layer's own index, so CollisionOnlyGround
        // stops colliding with itself and every layer below it except layer 0, where New puts the
        // ground; layers numbered above it are left as they are.
        for (int layer = 1; layer <= onlyGround; layer++)
            Physics2D.IgnoreLayerCollision(onlyGround, layer);

        // All managers share one object, and other scripts reach them through their static
        // instance fields.
        GameObject managers = New("Managers");
        GamePlayManager game = managers.AddComponent<GamePlayManager>();
        SkinsManager skins = managers.AddComponent<SkinsManager>();
        managers.AddComponent<ScoresManager>();
        managers.AddComponent<CoinsManager>();
        managers.AddComponent<TimerGiftManager>();
        managers.AddComponent<SoundManager>();
        // ShadowsManager instantiates this template once for each shadow target.
        managers.AddComponent<ShadowsManager>().prefabShadow = Host.Prefab(New("Shadow")).transform;
        managers.AddComponent<AdmobManager>();
        BaseMenu menu = managers.AddComponent<BaseMenu>();

        // The ground sits at y -6.3 with a solid 200 by 0.4 box; ShadowsManager reads its y as the
        // line every shadow lies on.
        GameObject ground = New("Ground", null, 0, -6.3f);
        game.ground = ground.AddComponent<SpriteRenderer>();
        Box(ground, 200, 0.4f, false);

        GameObject clouds = New("Clouds");
        // Clouds travel between these two points, at x -20 and x 30 under the Clouds object.
        Transform left = New("Left", clouds.transform, -20, 0).transform, right = New("Right", clouds.transform, 30, 0).transform;
        for (int i = 0; i < 3; i++)
        {
            Cloud cloud = New("Cloud", clouds.transform).AddComponent<Cloud>();
            cloud.gameObject.AddComponent<SpriteRenderer>();
            cloud.leftPos = left;
            cloud.rightPos = right;
            // Clouds 0 and 2 get isMoveLeft set; cloud 1 does not.
            cloud.isMoveLeft = i != 1;
        }

        // Prefabs
        GameObject spear = Host.Prefab(New("Spear"));
        // A static body keeps the template and every copy out of physics motion until something
        // changes the body type; the 2 by 0.2 box is a trigger.
        spear.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Box(spear, 2, 0.2f, true);
        spear.AddComponent<SpriteRenderer>();
        spear.AddComponent<LineRenderer>();
        spear.AddComponent<CustomAudioSource>();
        Spear spearScript = spear.AddComponent<Spear>();
        // The trail is a child, so it moves with whichever spear it belongs to.
        spearScript.trail = New("Trail", spear.transform).AddComponent<TrailRenderer>();
        spearScript.audioClipShootSpear = new AudioClip();
        spearScript.audioClipKnock = new AudioClip();
        Shadow(spear);

        // Being on CollisionOnlyGround, a helmet collides only with layer 0 objects such as the
        // ground among the layers up to that index.
        GameObject helmet = Host.Prefab(New("Helmet", null, 0, 0, onlyGround));
        helmet.AddComponent<SpriteRenderer>();
        Box(helmet, 0.8f, 0.4f, false);
        helmet.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        helmet.AddComponent<CustomAudioSource>();
        Helmet helmetScript = helmet.AddComponent<Helmet>();
        Shadow(helmet);

        // The Heart tag and heart layer go together; enemy spears ignore this layer.
        GameObject heartPrefab = Host.Prefab(New("Heart", null, 0, 0, heart));
        heartPrefab.tag = "Heart";
        Box(heartPrefab, 1, 1, true);
        heartPrefab.AddComponent<CustomAudioSource>();
        heartPrefab.AddComponent<Heart>().animator = heartPrefab.AddComponent<Animator>();
        game.prefabHeart = heartPrefab;
        game.prefabBloodMin = Blood("BloodMin");
        game.prefabBloodMiddle = Blood("BloodMiddle");
        game.prefabBloodMax = Blood("BloodMax");
        GameObject plusCoins = Host.Prefab(New("PlusCoins"));
        game.prefabPlusCoinsInGame = plusCoins.AddComponent<PlusCoinsInGame>();
        // The coins label starts empty, so Screen lists it only once some text has been set.
        game.prefabPlusCoinsInGame.textCoins = Label("Coins", plusCoins.transform);

        GameObject healing = Host.Prefab(New("Healing"));
        healing.AddComponent<CustomAudioSource>();
        GameObject shield = Host.Prefab(New("Shield"));
        // The shield's collider is on the player layer, so player spears, which ignore that layer,
        // fly through it while enemy spears do not. Its 3 by 5 trigger sits 1.5 right and 2.5 up
        // from the shield's root.
        GameObject shieldCollider = New("ShieldCollider", shield.transform, 1.5f, 2.5f, player);
        shieldCollider.tag = "Shield";
        Box(shieldCollider, 3, 5, true);
        GameObject rain = Host.Prefab(New("RainArrows"));
        RainArrowsBuster rainScript = rain.AddComponent<RainArrowsBuster>();
        // Rain uses the same spear template for its arrows; its spawner sits 2 right and 14 up
        // from the rain object.
        rainScript.prefabArrow = spearScript;
        rainScript.trSpawner = New("Spawner", rain.transform, 2, 14).transform;

        // Skins: weapons skin1..skin7, helmets skin0..skin8, busters; skin0 means no helmet.
        string[] counts = { "Best score {0}/{1}", "Hearts {0}/{1}", "Head hits {0}/{1}" };
        // The price kind is 1 + i % 3, which maps the remainders 0, 1 and 2 onto BestScore, Hearts
        // and HeadHits in PriceType's order, and counts[i % 3] picks the matching text. For
        // example, skin4 costs 4 Hearts and reads "Hearts {0}/{1}". Only skin1 starts open, and
        // Coins never appears for weapons.
        for (int i = 1; i <= 7; i++)
            skins.weapons.Add(new WeaponInfo { name = "skin" + i, prefab = spearScript, isOpen = i == 1, priceType = (PriceType)(1 + i % 3), price = i, description = "Spear " + i + ": " + counts[i % 3] });
        // skin0 has no prefab and starts open, so Ragdoll.AddedHelmet puts nothing on the head.
        // The others get health i % 3 and i percent extra gold: skin5 gives health 2 and 5 percent
        // and costs 5 HeadHits.
        for (int i = 0; i <= 8; i++)
            skins.helmets.Add(new HelmetInfo { name = "skin" + i, prefab = i == 0 ? null : helmetScript, isOpen = i == 0, health = i % 3, addedPercentageGold = i, priceType = (PriceType)(1 + i % 3), price = i, description = "Helmet " + i + ": " + counts[i % 3] });
        // Healing and shield start closed and are priced in coins, so only BuySkinBuster can open
        // them; rain opens by itself once the best score reaches 10.
        skins.busters.Add(new BusterInfo { name = "healing", title = "Healing", description = "+1000 health", priceType = PriceType.Coins, price = 50, reloadingTime = 10, prefab = healing.AddComponent<HealingBuster>() });
        skins.busters.Add(new BusterInfo { name = "shield", title = "Shield", description = "A shield for 7 seconds", priceType = PriceType.Coins, price = 100, reloadingTime = 15, prefab = shield.AddComponent<ShieldBuster>() });
        skins.busters.Add(new BusterInfo { name = "rain", title = "Rain of arrows", description = "Best score {0}/{1}", priceType = PriceType.BestScore, price = 10, reloadingTime = 20, prefab = rainScript });

        // Fighters: the player on the left, two enemy prefabs facing it.
        Ragdoll ragdollPlayer = Fighter("Player", null, -7, -6.1f, player);
        ragdollPlayer.isPlayer = true;
        // This is set after Fighter, so it replaces Fighter's default maxHealth of 2.
        ragdollPlayer.maxHealth = 5;
        ragdollPlayer.weaponInfo = skins.weapons[0];
        // The starting spear is copied into the arm's spawner, and its collider is off and its
        // body static, so it only turns with the arm.
        ragdollPlayer.weapon = Object.Instantiate(spearScript, ragdollPlayer.GetComponent<AimingController>().spawnerSpear);
        ragdollPlayer.weapon.GetComponent<Collider2D>().enabled = false;
        ragdollPlayer.weapon.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        game.ragdollPlayer = ragdollPlayer;

        Ragdoll walking = Fighter("Enemy1", null, 0, 0, enemy);
        walking.gameObject.AddComponent<MoveEnemy>();
        // The walking enemy carries MoveEnemy, which moves each copy from a start point to a
        // target point.
        game.prefabRagdollEnemy1 = Host.Prefab(walking.gameObject);
        GameObject platform = Host.Prefab(New("Platform", null, 0, 0, enemy));
        platform.tag = "MovePlatform";
        Box(platform, 3, 0.4f, false);
        MovePlatform movePlatform = platform.AddComponent<MovePlatform>();
        // The second enemy rides 0.2 above the platform's centre as its child, and the two point
        // at each other; Ragdoll.Die hands removal to the platform when movePlatform is set.
        movePlatform.ragdoll = Fighter("Enemy2", platform.transform, 0, 0.2f, enemy);
        movePlatform.ragdoll.movePlatform = movePlatform;
        // The platform, not the enemy, is the template, so every copy brings its rider with it.
        game.prefabRagdollEnemy2 = platform;

        GameObject camera = New("Camera", null, 0, 0);
        game.cam = camera.AddComponent<Camera>();
        SmartCamera smartCamera = camera.AddComponent<SmartCamera>();
        smartCamera.target = ragdollPlayer.transform;
        // The anchor sits at (-10, -8); the four corner points are all left at the origin.
        smartCamera.anchor = New("CameraAnchor", null, -10, -8).transform;
        smartCamera.leftBot = New("LeftBot").transform;
        smartCamera.leftTop = New("LeftTop").transform;
        smartCamera.rightBot = New("RightBot").transform;
        smartCamera.rightTop = New("RightTop").transform;
        // BaseMenu moves this camera on each change of menu.
        menu.smartCamera = smartCamera;

        // UI
        Transform canvas = Ui("Canvas", null).transform;
        menu.mainMenu = Ui("MainMenu", canvas);
        DiamondsGiftButton gift = Ui("GiftButton", menu.mainMenu.transform).AddComponent<DiamondsGiftButton>();
        // The gift button has an available state and an unavailable state, each with its own timer
        // label.
        gift.goAvailable = Ui("GiftAvailable", gift.transform);
        gift.goNotAvailable = Ui("GiftNotAvailable", gift.transform);
        gift.timerForGiftText1 = Label("GiftTimer", gift.goAvailable.transform);
        gift.timerForGiftText2 = Label("GiftTimer", gift.goNotAvailable.transform);
        ButtonVideoReward video = Ui("VideoButton", menu.mainMenu.transform).AddComponent<ButtonVideoReward>();
        video.goActive = Label("Video", video.transform, "Watch video").gameObject;
        video.goPassive = Label("Video", video.transform, "No video").gameObject;

        menu.shopMenu = Ui("ShopMenu", canvas);
        ShopMenu shop = menu.shopMenu.AddComponent<ShopMenu>();
        // Page 0 holds busters and page 1 skins; the "page N" command selects by this index.
        shop.pages = new[] { Ui("PageBusters", shop.transform), Ui("PageSkins", shop.transform) };
        // There is one page button per page, because ShopMenu.ClickPage indexes both arrays with
        // the same index.
        shop.buttonsPages = new ButtonShopPage[2];
        for (int i = 0; i < 2; i++)
        {
            ButtonShopPage page = Ui("ButtonPage" + i, shop.transform).AddComponent<ButtonShopPage>();
            page.btn = page.gameObject.AddComponent<Button>();
            page.btn.image = page.gameObject.AddComponent<Image>();
            page.imageGreen = Ui("Selected", page.transform).AddComponent<Image>();
            page.colorGreen = new Color(0, 1, 0);
            page.colorGray = new Color(0.5f, 0.5f, 0.5f);
            shop.buttonsPages[i] = page;
        }
        // ShopMenu.Start puts one cell per buster under page 0.
        shop.containerCells = shop.pages[0].transform;
        ShopBusterCell cell = Host.Prefab(Ui("Cell", null)).AddComponent<ShopBusterCell>();
        cell.imageIcon = cell.gameObject.AddComponent<Image>();
        cell.textTitle = Label("Title", cell.transform);
        cell.textDescription = Label("Description", cell.transform);
        cell.textPrice1 = Label("Buy", cell.transform);
        cell.textPrice2 = Label("NotMoney", cell.transform);
        // goBuy and goNotMoney are the price labels themselves, so showing or hiding either one
        // shows or hides its price text.
        cell.goBuy = cell.textPrice1.gameObject;
        cell.goNotMoney = cell.textPrice2.gameObject;
        // These three labels have fixed text, so Screen lists whichever of them is active.
        cell.goEquip = Label("Equip", cell.transform, "Equip").gameObject;
        cell.goEquiped = Label("Equiped", cell.transform, "Equiped").gameObject;
        cell.goLocked = Label("Locked", cell.transform, "Locked").gameObject;
        shop.prefabShopBusterCell = cell;

        menu.playMenu = Ui("PlayMenu", canvas);
        // The score label starts at "0" until PlayMenu.RefreshScore writes the score.
        menu.playMenu.AddComponent<PlayMenu>().textScore = Label("Score", menu.playMenu.transform, "0");
        // A template for the play menu's buster buttons; the "buster N" command clicks the Nth
        // ButtonBuster found.
        ButtonBuster button = Host.Prefab(Ui("ButtonBuster", null)).AddComponent<ButtonBuster>();
        button.gameObject.AddComponent<Animator>();
        button.imageIcon = button.gameObject.AddComponent<Image>();
        button.textTimer = Label("Reload", button.transform);
        button.imageReload = Ui("ReloadFill", button.transform).AddComponent<Image>();
        Ui("Busters", menu.playMenu.transform).AddComponent<ContainerBusterButtons>().prefabButtonBuster = button;

        GameObject gameOver = Ui("GameOverMenu", canvas);
        menu.gameOverMenu = gameOver.AddComponent<GameOverMenu>();
        menu.gameOverMenu.textScore = Label("Score", gameOver.transform);
        menu.gameOverMenu.textBestScore = Label("BestScore", gameOver.transform);
        // Both reward labels are named Video; the active one starts hidden, so the game-over menu
        // first shows "No video".
        menu.gameOverMenu.buttonRewardActive = Label("Video", gameOver.transform, "Watch video").gameObject;
        menu.gameOverMenu.buttonRewardPassive = Label("Video", gameOver.transform, "No video").gameObject;
        menu.gameOverMenu.buttonRewardActive.SetActive(false);
        // Only the main menu stays active, which matches what BaseMenu.Start shows through
        // StateMain.
        menu.shopMenu.SetActive(false);
        menu.playMenu.SetActive(false);
        gameOver.SetActive(false);

        PanelUnlockItem unlock = Ui("PanelUnlockItem", canvas).AddComponent<PanelUnlockItem>();
        unlock.gameObject.AddComponent<Animator>();
        unlock.imageIconHelmet = Ui("IconHelmet", unlock.transform).AddComponent<Image>();
        unlock.imageIconWeapon = Ui("IconWeapon", unlock.transform).AddComponent<Image>();
        unlock.textDescription = Label("Unlocked", unlock.transform);
        // SkinsManager.TryUnlockSomething shows each newly opened weapon and helmet on this panel.
        skins.panelUnlockItem = unlock;

        menu.dropCoinsMenu = Ui("DropCoinsMenu", canvas).AddComponent<DropCoinsMenu>();
        GameObject coin = Host.Prefab(Ui("DropCoin", null));
        coin.AddComponent<DropCoin>();
        coin.AddComponent<Image>();
        // The cast relies on Ui having added a RectTransform to the coin.
        menu.dropCoinsMenu.prefabDropCoin = (RectTransform)coin.transform;

        // The label's text is not empty, so Screen lists it whenever the Debug object is active.
        Label("Debug", Ui("Debug", canvas).AddComponent<DebugGameObject>().transform, "Debug mode");
    }

    /// <summary>A stickman: body and head ("golova") parts, the aiming arm with the spear spawner, a health bar.</summary>
    static Ragdoll Fighter(string name, Transform parent, float x, float y, int layer)
    {
        GameObject root = New(name, parent, x, y, layer);
        Ragdoll ragdoll = root.AddComponent<Ragdoll>();
        // Enemies keep 2 health; the player's value is set after Fighter returns.
        ragdoll.maxHealth = 2;
        root.AddComponent<Animator>().events["shoot"] = "AddedSpear";
        // The Player layer decides the controller: the player gets AimingController and every
        // other layer gets EnemyAimingController. An x scale of -1 then mirrors enemies to face
        // the player.
        AimingController aiming = layer == LayerMask.NameToLayer("Player") ? root.AddComponent<AimingController>() : root.AddComponent<EnemyAimingController>();
        if (aiming is EnemyAimingController)
            root.transform.localScale = new Vector3(-1, 1, 1);
        // Ragdoll.Die fetches this component to turn on physics, so every fighter needs one.
        root.AddComponent<RagdollRefreshJointsScript>();
        // The body is 0.5 by 1.4 at (0, 1.6), and the head is 0.7 by 0.7 at (0, 3), tilted 10
        // degrees. Ragdoll.SetDamage compares the name golova to count head hits and let a helmet
        // take them.
        Part("telo", root, 0, 1.6f, 0.5f, 1.4f, 0);
        ragdoll.head = Part("golova", root, 0, 3, 0.7f, 0.7f, 10).transform;
        // The arm pivots 2.2 up, and the spear spawner sits 1 unit along it, so a weapon placed
        // there turns with the arm.
        aiming.aimingTransform = New("Arm", root.transform, 0, 2.2f, layer).transform;
        aiming.spawnerSpear = New("Spawner", aiming.aimingTransform, 1, 0, layer).transform;
        // The health bar sits at 3.8, above the head.
        ragdoll.healthBar = New("HealthBar", root.transform, 0, 3.8f).AddComponent<HealthBar>();
        ragdoll.healthBar.imageHealth = New("Fill", ragdoll.healthBar.transform).AddComponent<Image>();
        Shadow(root);
        return ragdoll;
    }

    static GameObject Part(string name, GameObject root, float x, float y, float width, float height, float angle)
    {
        // Parts take the root's layer, so the spear collision rules apply to every part.
        GameObject part = New(name, root.transform, x, y, root.layer);
        part.transform.localEulerAngles = new Vector3(0, 0, angle);
        part.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Box(part, width, height, false);
        // Each hinge swings between -30 and 20 degrees.
        part.AddComponent<HingeJoint2D>().limits = new JointAngleLimits2D { min = -30, max = 20 };
        // This looks the Ragdoll up on the root, so the Ragdoll must be added first, as Fighter
        // does.
        part.AddComponent<PartRagdoll>().parentRagdoll = root.GetComponent<Ragdoll>();
        return part;
    }

    static GameObject Blood(string name)
    {
        GameObject blood = Host.Prefab(New(name));
        blood.AddComponent<ParticleSystem>();
        blood.AddComponent<Blood>();
        return blood;
    }

    static void Shadow(GameObject target)
    {
        // Adds a RegisterShadow whose only target is the object itself.
        target.AddComponent<RegisterShadow>().targets = new[] { target.transform };
    }

    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, int layer = 0)
    {
        GameObject g = new GameObject(name) { layer = layer };
        // Parenting keeps local values, and the position is set afterwards, so x and y are
        // relative to the parent, or world values when there is none.
        if (parent)
            g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject Ui(string name, Transform parent)
    {
        GameObject g = New(name, parent);
        g.AddComponent<RectTransform>();
        return g;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        // An empty default text makes Screen skip the label.
        label.text = text;
        return label;
    }

    static void Box(GameObject g, float width, float height, bool isTrigger)
    {
        // Triggers are used for the spear, heart and shield; the ground, helmet, body parts and
        // platform get solid boxes.
        Collider2D box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
    }
}
