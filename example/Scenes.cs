// The two scenes that src/ loads, built in code as the editor would lay them out: their objects,
// the children that the scripts find by index, and the prefabs and materials they are handed.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// These are twenty rider and ten motor materials, loaded by name and shared by both scenes.
    /// The biker and motor indices passed to Bike must stay below these counts.
    /// </summary>
    static readonly Material[] bikerMats = Enumerable.Range(0, 20).Select(i => Resources.Load<Material>("racer_mat " + i)).ToArray();
    static readonly Material[] motorMats = Enumerable.Range(0, 10).Select(i => Resources.Load<Material>("motorbike_mat " + i)).ToArray();

    /// <summary>Camera, Canvas with its seven screens, the three carousels, the bike model and LeaderObj.</summary>
    public static void Menu()
    {
        // The Menu camera sits at y 1, z -3. Menu is added to it, and that is where Program.Click
        // sends button handlers.
        var camera = MainCamera(1, -3);
        camera.AddComponent<Animator>();
        var menu = camera.AddComponent<Menu>();
        menu.bikerMats = bikerMats;
        menu.motorMats = motorMats;
        menu.bgMusicPrefab = Music();
        // The two arrays are parallel: the mission at each index is described by the text at the
        // same index, with ten of each.
        menu.missionsID = new[] { "run50", "coin10", "jump1", "trick1", "magnet1", "x2coin1", "drum1", "usedrum1", "biker1", "motor1" };
        menu.missionsText = new[] { "RIDE 50 M", "COLLECT 10 COINS", "JUMP ONCE", "DO A TRICK", "TAKE A MAGNET", "TAKE A X2 COIN", "PICK UP A DRUM", "USE A DRUM", "BUY A BIKER", "BUY A MOTOR" };
        // The menu's bike stands at x 0, z 4, with rider material 0 and motor material 0.
        menu.player = Bike("motorbike_Prefab", null, 0, 4);
        // The box is raised by half its height of 1.5, so its bottom sits at the bike's origin.
        Box(menu.player, new Vector3(0, 0.75f, 0), new Vector3(1, 1.5f, 2), false);
        Obj("LeaderObj").AddComponent<Leader>();

        // In Menu the Canvas is a root object, whereas in Game it hangs under the camera.
        var canvas = menu.canvas = Obj("Canvas");
        var main = Obj("Main", canvas);
        // Each button object is named after its handler, so its Show path and its click command
        // use the same word.
        foreach (var handler in new[] { "TapToPlayBtn", "BikersBtn", "MotorsBtn", "TricksBtn", "MissionsBtn", "Free1000G", "FreeDrum", "MoreGamesBtn", "SignLeaderBoard" })
            Button(main, handler);
        // The music and sound buttons carry their Image on themselves, and the music button also
        // gets an Icon child.
        menu.musicImg = Button(main, "MusicBtn").AddComponent<Image>();
        Add<Image>(menu.musicImg.gameObject, "Icon");
        menu.soundImg = Button(main, "SoundBtn").AddComponent<Image>();
        menu.hScoreText = Label(main, "HighScore");
        // The select button is made as a root and moved in by Shop. Each shop's children are then
        // Price, CoinIcon, the owned object and the buy button, in that order.
        Shop(canvas, "Bikers", Button(null, "BikerSelectBtn"), "BikerBuyBtn");
        Shop(canvas, "Motors", Button(null, "MotorSelectBtn"), "MotorBuyBtn");
        // Tricks has a plain Owned object in the select place. Its menu button is added after the
        // buy button, as the fifth child.
        Button(Shop(canvas, "Tricks", Obj("Owned"), "TrickBuyBtn"), "TrickMenuBtn");

        // The Missions children are, in order: Title 0, MissionsMenuBtn 1, the three slots 2 to 4,
        // then Prompt 5. Program.Click depends on the slots' indices.
        var missions = Obj("Missions", canvas, active: false);
        Label(missions, "Title", "MISSIONS");
        Button(missions, "MissionsMenuBtn");
        for (int i = 0; i < 3; i++)
        {
            // Each slot gets an Animator, its Text label as child 0 and the Done image as child 1.
            var slot = Button(missions, "MissionUnlockBtn");
            slot.AddComponent<Animator>();
            Label(slot, "Text");
            Add<Image>(slot, "Done");
        }
        var prompt = Obj("Prompt", missions, active: false);
        Label(prompt, "Text", "SKIP FOR 2500?");
        Button(prompt, "MissionsYesBtn");
        Button(prompt, "MissionsNoBtn");

        var top = Obj("Top", canvas);
        menu.coinText = Label(top, "Coins");
        menu.gasText = Label(top, "Gas");
        var exit = Obj("Exit", canvas, active: false);
        Label(exit, "Text", "EXIT?");
        Button(exit, "ExitYesBtn");
        Button(exit, "ExitNoBtn");

        // The rows start hidden at x 10, z 13, and their bikes stand 2 apart along z, so Biker19
        // is at local z 38. Bike i wears rider material i in BikerRow and motor material i in
        // MotorRow.
        var bikers = Obj("BikerRow", null, 10, 0, 13, false);
        for (int i = 0; i < 20; i++) Bike("Biker" + i, bikers, 0, 2 * i, i);
        var motors = Obj("MotorRow", null, 10, 0, 13, false);
        for (int i = 0; i < 10; i++) Bike("Motor" + i, motors, 0, 2 * i, 0, i);
        var trickRow = Obj("TrickRow", null, 0, 0, 8, false);
        // Trick1 to Trick10 are spaced 2 apart along x, each with an Animator.
        for (int i = 0; i < 10; i++) Obj("Trick" + (i + 1), trickRow, 2 * i).AddComponent<Animator>();
        // Menu receives the three rows in this order: bikers, motors, tricks.
        menu.objScreens = new[] { bikers, motors, trickRow };
    }

    /// <summary>Camera with the HUD and the four other screens, the bike prefab and the track.</summary>
    public static void Game()
    {
        // The Game camera sits higher and further back than the Menu one, at y 3, z -6.
        var camera = MainCamera(3, -6);
        var game = camera.AddComponent<GameController>();
        // SmoothFollowCSharp takes its offset from the camera's position at the moment SetPlayer
        // hands it a bike. That offset becomes the follow distance.
        camera.AddComponent<SmoothFollowCSharp>();
        game.bgMusicPrefab = Music();

        // The canvas hangs under the camera, so its world position moves with the camera.
        var canvas = Obj("Canvas", camera);
        var hud = Obj("HUD", canvas);
        game.coinText = Label(hud, "Coins", "0");
        game.scoreText = Label(hud, "Score", "0");
        game.drumText = Label(hud, "Drums");
        game.cdtimerText = Label(hud, "Countdown");
        // The countdown label starts disabled, so Show prints it as text off.
        game.cdtimerText.enabled = false;
        game.mExtraBgImg = Add<Image>(hud, "MagnetIconBg");
        game.mExtraImg = Add<Image>(hud, "MagnetIcon");
        game.cExtraBgImg = Add<Image>(hud, "X2CoinIconBg");
        game.cExtraImg = Add<Image>(hud, "X2CoinIcon");
        Button(hud, "PauseBtn");
        Add<Image>(hud, "DrumIcon");
        // The trick banner starts inactive, so Show leaves it out until it is turned on.
        Label(hud, "TrickCompleted", "TRICK +10").gameObject.SetActive(false);
        Label(Obj("MissionCompleted", hud), "Text");

        var continueScreen = Obj("Continue", canvas, active: false);
        game.continueTimerImg = Add<Image>(continueScreen, "Timer");
        Add<SkinnedMeshRenderer>(Obj("Preview", continueScreen), "Rider");
        Button(continueScreen, "WatchContinue");
        // The unnamed labels are fillers that keep the named children at fixed indices: Timer 0,
        // Preview 1, WatchContinue 2, ContinueBtn 6, Drums 10, Coins 13 and Score 15.
        Labels(continueScreen, 3);
        Label(Button(continueScreen, "ContinueBtn"), "Price");
        Labels(continueScreen, 3);
        Label(continueScreen, "Drums");
        Labels(continueScreen, 2);
        Label(continueScreen, "Coins");
        Labels(continueScreen, 1);
        Label(continueScreen, "Score");

        var failed = Obj("Failed", canvas, active: false);
        foreach (var handler in new[] { "RestartBtn", "MenuBtn", "ShowGiftScreen", "x2EarnGold" }) Button(failed, handler);
        // In Failed the four buttons take children 0 to 3, so Score lands at 5 and Coins at 8.
        Labels(failed, 1);
        Label(failed, "Score");
        Labels(failed, 2);
        Label(failed, "Coins");

        var gift = Obj("Gift", canvas, active: false);
        Button(gift, "MenuBtn");
        // Gift's children are MenuBtn 0, two fillers, Hint 3, Rewards 4 and gift_1 5. Rewards
        // holds CoinIcon, Coins, Drum, Biker, Motor and Trick at 0 to 5.
        Labels(gift, 2);
        Label(gift, "Hint", "TAP THE GIFT");
        var rewards = Obj("Rewards", gift);
        Add<Image>(rewards, "CoinIcon");
        Label(rewards, "Coins", "500");
        Add<Image>(rewards, "Drum");
        Bike("Biker", rewards, 0, 0);
        Bike("Motor", rewards, 0, 0);
        var trick = Obj("Trick", rewards);
        // The five fillers put Trick's Preview animator at child 5.
        Labels(trick, 5);
        Add<Animator>(trick, "Preview");
        foreach (Transform reward in rewards.transform) reward.gameObject.SetActive(false);
        var box = Obj("gift_1", gift, 0, 0, 3);
        box.AddComponent<Animator>();
        // Physics.Raycast tests only BoxColliders, so the gift needs this solid 2 by 2 by 1 box
        // for a tap's ray to hit it.
        Box(box, Vector3.zero, new Vector3(2, 2, 1), false);

        var pause = Obj("Pause", canvas, active: false);
        Button(pause, "ContinuePauseBtn");
        Button(pause, "MenuPauseBtn");
        // GameController receives the screens in this order: HUD, Continue, Failed, Gift, Pause.
        game.screens = new[] { hud, continueScreen, failed, gift, pause };

        // Taken out of the roots, the bike becomes a template: none of its scripts run and physics
        // does not see it until Instantiate makes a copy.
        var bike = Prefab(Bike("motorbike", null, 0, 0));
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<Animator>();
        // The bike's box is 0.8 wide, 1.5 tall and 1.6 long, raised by 0.75 so its bottom is at
        // the bike's origin.
        Box(bike, new Vector3(0, 0.75f, 0), new Vector3(0.8f, 1.5f, 1.6f), false);
        var controller = bike.AddComponent<Controller>();
        // aSource points at the bike's own AudioSource. Instantiate remaps such references, so
        // each copy plays through its own source.
        controller.aSource = bike.AddComponent<AudioSource>();
        controller.bikerMats = bikerMats;
        controller.motorMats = motorMats;
        controller.coinSound = Resources.Load<AudioClip>("coin");
        controller.swipeSound = Resources.Load<AudioClip>("swipe");
        game.motors = new[] { bike };

        // Lanes are at x -2, 0 and 2; the start keeps the middle lane free, with coins in it.
        game.lastPlatform = Platform("Platform", ("Coin", 0, 12));
        // Only the start platform stays in the scene; the seven others leave the scene through
        // Prefab and serve as templates.
        game.platforms = new[]
        {
            Platform("Platform0", ("Obstacle", 0, 25), ("Obstacle", 2, 12), ("Coin", -2, 4)),
            Platform("Platform1", ("Pf_Train01", 0, 26), ("Obstacle", -2, 14), ("Coin", 2, 4)),
            Platform("Platform2", ("Pf_Train02", 0, 24), ("Pf_Train01", -2, 15), ("Coin", 2, 4)),
            Platform("Platform3", ("Pf_Train03", 0, 26), ("Coin", -2, 4)),
            Platform("Platform4", ("Pf_Train04", 0, 26), ("Pf_Train02", 2, 20), ("Coin", 2, 4)),
            Platform("Platform5", ("Pillar", 0, 25), ("Coin", 0, 12)),
            Platform("Platform6", ("Obstacle", -2, 15), ("Obstacle", 2, 15), ("Coin", 0, 14)),
        }.Select(Prefab).ToArray();
    }

    /// <summary>
    /// Ground 30 long and three lanes wide, SpawnNext at its end, two extra slots in the middle
    /// lane (Magnet, "Coin S", GasCan and gift_1, all hidden), rows of five coins, and obstacles.
    /// </summary>
    static GameObject Platform(string name, params (string kind, float x, float z)[] items)
    {
        var platform = Obj(name);
        platform.tag = "Platform";
        // The ground box spans x -3 to 3, y -1 to 0 and z 0 to 30. Its top is therefore at y 0,
        // and it covers all three lanes.
        Box(platform, new Vector3(0, -0.5f, 15), new Vector3(6, 1, 30), false);
        // SpawnNext marks the platform's far end, at z 30.
        Obj("SpawnNext", platform, 0, 0, 30);
        var extras = Obj("Extras", platform);
        // Two slots in the middle lane, at z 6 and 10, each hold the four extras as hidden trigger
        // boxes 0.5 above the ground.
        foreach (var z in new[] { 6, 10 })
        {
            var slot = Obj("Slot", extras, 0, 0, z);
            foreach (var extra in new[] { "Magnet", "Coin S", "GasCan", "gift_1" })
                Box(Obj(extra, slot, 0, 0.5f, 0, false), Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), true);
        }
        foreach (var (kind, x, z) in items)
        {
            if (kind == "Coin")
            {
                // A coin item makes a row of five, 2 apart: ("Coin", 0, 12) puts coins at z 12,
                // 14, 16, 18 and 20 in the middle lane.
                for (int i = 0; i < 5; i++)
                {
                    var coin = Obj("Coin", platform, x, 0.5f, z + 2 * i);
                    coin.tag = "Coin";
                    coin.AddComponent<Coin>();
                    Box(coin, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
                }
                continue;
            }
            // Trains are 8 long with their origin at mid-height; Pf_Train02 is low enough to ride
            // onto. A pillar is a platform of its own.
            bool train = kind.StartsWith("Pf_Train"), low = kind == "Pf_Train02";
            // The heights put each solid's bottom at y 0: a low train is 0.4 tall at y 0.2, other
            // trains 1.6 tall at 0.8, and obstacles and pillars 1 tall at 0.5. A train 8 long
            // placed at z 26 spans z 22 to 30.
            var solid = Obj(kind, platform, x, low ? 0.2f : train ? 0.8f : 0.5f, z);
            solid.tag = kind == "Pillar" ? "Platform" : "Obstacle";
            Box(solid, Vector3.zero, new Vector3(1.6f, low ? 0.4f : train ? 1.6f : 1, train ? 8 : 1), false);
        }
        return platform;
    }

    static GameObject MainCamera(float y, float z)
    {
        var camera = Obj("Main Camera", null, 0, y, z);
        // The MainCamera tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Music()
    {
        // The music object is a template kept out of the scene, carrying its AudioSource.
        var music = Prefab(Obj("BgMusic"));
        music.AddComponent<AudioSource>();
        return music;
    }

    /// <summary>The rider and three bike meshes, children 0 to 3, as the scripts index them.</summary>
    static GameObject Bike(string name, GameObject parent, float x, float z, int biker = 0, int motor = 0)
    {
        var bike = Obj(name, parent, x, 0, z);
        // The rider takes the biker material, while the body and both wheels take the motor
        // material.
        foreach (var part in new[] { "Rider", "Body", "FrontWheel", "RearWheel" })
            Add<SkinnedMeshRenderer>(bike, part).material = part == "Rider" ? bikerMats[biker] : motorMats[motor];
        return bike;
    }

    /// <summary>A shop screen: price, coin icon, the owned child (select) and the buy button.</summary>
    static GameObject Shop(GameObject canvas, string name, GameObject owned, string buy)
    {
        var shop = Obj(name, canvas, active: false);
        Label(shop, "Price");
        Add<Image>(shop, "CoinIcon");
        // SetParent also removes the owned object from the root list when it was a root.
        owned.transform.SetParent(shop.transform);
        Button(shop, buy);
        return shop;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        // A new GameObject joins the roots. SetParent then moves it under the parent, and the
        // position given is local to that parent.
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static GameObject Prefab(GameObject g)
    {
        // Only objects reached from the roots are active, so this hides the object and all its
        // children from the running scene. The object itself stays alive as a source for copies.
        Engine.roots.Remove(g);
        return g;
    }

    /// <summary>
    /// Each component gets a child object of its own, with the name given.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Text Label(GameObject parent, string name, string text = "")
    {
        var label = Add<Text>(parent, name);
        label.text = text;
        return label;
    }

    static void Labels(GameObject parent, int count)
    {
        for (int i = 0; i < count; i++) Label(parent, "Label");
    }

    /// <summary>
    /// The object and its HostButton both carry the handler name, which is what Program.Click
    /// matches.
    /// </summary>
    static GameObject Button(GameObject parent, string handler)
    {
        var button = Obj(handler, parent);
        button.AddComponent<HostButton>().handler = handler;
        return button;
    }

    static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        // A trigger box reports contacts but does not push bodies out.
        box.isTrigger = trigger;
        return box;
    }
}
