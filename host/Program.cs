// The start: does the engine's part. It registers a builder for each scene that builds in code the
// objects that the editor's scene would hold, runs the frame loop, and takes typed commands (one a
// line) as the player's touches and keys.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Program
{
    /// <summary>
    /// Number of levels; LevelSelection makes this many buttons and Gameplay this many level
    /// objects, marker point groups and dig areas, so both scenes stay in step through this one
    /// value.
    /// </summary>
    const int LevelCount = 2;

    public static void Main()
    {
        Start();
        string line;
        // Reads until the input ends or a quit command makes Command return false; a blank line
        // keeps the loop going.
        while ((line = Console.ReadLine()) != null && Command(line))
        {
        }
        // Sends OnApplicationQuit to every script of the scene that is loaded when input stops.
        Engine.Quit();
    }

    public static void Start()
    {
        // Makes the numbers that this program and the engine's ToString methods print, such as
        // positions and the heights in Describe, use a dot for decimals whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Each builder runs in Engine.Build after the previous scene's objects are gone; a scene
        // name that is loaded but not registered here only prints Unity's build-settings error,
        // and the current scene stays.
        Engine.Register("MASHStartLoading", () => Obj("MASHStartLoading").AddComponent<MASHStartLoading>());
        Engine.Register("MASHInGameLoading", () => Panel("MASHInGameLoading", "Loading...", true).AddComponent<MASHInGameLoading>());
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("LevelSelection", LevelSelection);
        Engine.Register("Gameplay", Gameplay);
        Engine.Register("ProductPurchase", ProductPurchase);
        Engine.Register("Store", () =>
        {
            // The store component is made first so that its StoreBackPressed can be bound as the
            // back button's listener; the method group holds that instance.
            var store = Obj("StoreSceneHandler").AddComponent<StoreSceneHandler>();
            Panel("Store", "Store", true, ("BackButton", store.StoreBackPressed));
        });
        Engine.Register("AdsTestScene", () =>
        {
            var ads = Obj("GoogleAdMobTest").AddComponent<GoogleAdMobTest>();
            Panel("AdsTest", "Ads test", true, ("RequestBanner", ads.RequestBanner), ("ShowBanner", ads.ShowBanner),
                ("RequestInterstitial", ads.RequestInterstitial), ("ShowInterstitial", ads.ShowAd));
        });
        // Builds the first scene at once, but its scripts get OnEnable and Start only on the first
        // Engine.Frame, so a show before any framing command sees the scene just as built.
        Engine.Start("MASHStartLoading");
    }

    /// <summary>Carries out one command; false when the command is quit.</summary>
    public static bool Command(string line)
    {
        // Echoes each command so that a transcript shows which output followed which input.
        Console.WriteLine("> " + line);
        // Runs of spaces give no empty words; a blank line gives no words at all, and
        // FirstOrDefault then yields null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // Only key, click, move and joy fall through to the single frame below; quit, wait,
            // show and a blank line return without it, so show never advances time.
            switch (words.FirstOrDefault())
            {
                case null: return true;
                case "quit": return false;
                case "wait":
                    // Runs round(seconds / 0.02) frames, the frame step at time scale 1, so wait 1
                    // gives 50 frames. It counts frames, not game time: while Time.timeScale is 0
                    // the frames still run but Time.time stays put.
                    for (int i = 0; i < Math.Round(Number(words[1]) / 0.02f); i++) Engine.Frame();
                    return true;
                case "show":
                    // Inactive objects can be described too, so hidden panels and buttons can be
                    // checked; with no name the active screen is listed instead.
                    if (words.Length > 1) Describe(Named(words[1], true));
                    else ShowScreen();
                    return true;
                // The key counts as pressed only during the frame below, since Engine.Frame clears
                // it after the updates; a name that is not a KeyCode member throws and is
                // reported.
                case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "click": Click(Named(words[1], false)); break;
                case "move": Move(Named(words[1], false), words); break;
                case "joy":
                    // Takes the first active object holding a CNJoystick, in the order the objects
                    // were made; in Gameplay that is LevelRipControl, found only once it and
                    // RCCCanvas are both on. The axis keeps its value after the frame until
                    // another joy command sets it.
                    var joystick = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CNJoystick>()).FirstOrDefault(j => j != null);
                    if (joystick == null) throw new ArgumentException("no active joystick");
                    joystick.SetAxis(words[1], Number(words[2]));
                    break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
            // One frame lets the command take effect: objects a listener switched on have had
            // OnEnable and get Start here, and a scene a listener loads is built at the end of
            // this frame, its scripts starting on the next.
            Engine.Frame();
        }
        catch (Exception e)
        {
            // Any failure, from a bad number or missing word to an unknown object or an exception
            // thrown straight from a button listener, is printed as its type and message; the
            // frame is then skipped and the loop goes on. Exceptions inside engine messages are
            // caught in Engine.Call instead.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
        return true;
    }

    /// <summary>
    /// Parses with the invariant culture, so 0.5 is read the same everywhere; bad text throws
    /// FormatException, which Command reports.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Matches the exact name; active objects come first, and OrderBy keeps creation order among
    /// equals. In Gameplay, show Exit gives the first level's finish trigger rather than a
    /// vehicle's Exit child, since the levels are built first. Objects taken out by Engine.Prefab
    /// are never found.
    /// </summary>
    static GameObject Named(string name, bool inactiveToo) =>
        Engine.Objects.Where(o => o.name == name && (inactiveToo || o.activeInHierarchy)).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
        ?? throw new ArgumentException("no " + (inactiveToo ? "" : "active ") + "object named " + name);

    static void Click(GameObject go)
    {
        // Only objects with a Button count; a locked button prints a note and runs no listener,
        // but Command still runs its frame.
        Button button = go.GetComponent<Button>() ?? throw new ArgumentException(go.name + " is not a button");
        if (button.interactable) button.onClick.Invoke();
        else Console.WriteLine(go.name + " is not interactable");
    }

    static void Move(GameObject go, string[] words)
    {
        // A vehicle is refused only while its controller is off; objects with no controller, such
        // as the character or a marker, move freely.
        var car = go.GetComponent<RCC_CarControllerV3>();
        if (car != null && !car.enabled) throw new ArgumentException(go.name + " is not being driven: its controller is off");
        // Sets the world position, which Transform turns into a local one through the parent's
        // rotation, so children of vehicles are placed in world terms too.
        go.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
        // The optional sixth word is a yaw in degrees and replaces the whole world rotation,
        // dropping any turn about x or z.
        if (words.Length > 5) go.transform.rotation = Quaternion.Euler(0, Number(words[5]), 0);
    }

    static void ShowScreen()
    {
        Console.WriteLine("scene " + Engine.LoadedScene);
        // Lists active objects in creation order; an object with both a Text and a Button prints
        // two lines, and a button that is not interactable is marked locked.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            if (go.GetComponent<Text>() != null) Console.WriteLine("text " + go.name + ": " + go.GetComponent<Text>().text);
            if (go.GetComponent<Button>() != null) Console.WriteLine("button " + go.name + (go.GetComponent<Button>().interactable ? "" : " (locked)"));
        }
    }

    static void Describe(GameObject go)
    {
        // Position is in world terms but rotation is local, so a child's line shows its turn
        // relative to its parent.
        Console.WriteLine($"{go.name} {(go.activeInHierarchy ? "active" : "inactive")} at {go.transform.position} turned {go.transform.localRotation}");
        // Lists every component but the Transform, each with its public instance fields of plain
        // types and the names of the Unity objects they refer to; arrays and other values are left
        // out.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // enabled is a property on Behaviour, so the field loop below would miss it; colliders
            // here keep enabled as a public field and show it through that loop.
            string line = "  " + c.GetType().Name + (c is Behaviour b ? " enabled=" + b.enabled : "");
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(c);
                // A field that refers to a destroyed or missing object is left out, because o !=
                // null goes through Unity's null rule.
                if (v is string || v is bool || v is int || v is float) line += $" {f.Name}={v}";
                else if (v is UnityEngine.Object o && o != null) line += $" {f.Name}={o.name}";
            }
            if (c is Terrain t)
            {
                // Reads the whole heightmap and flattens it; the Gameplay ground, set to 0.2
                // everywhere, prints heights=0.2..0.2 until something digs or raises it.
                var heights = t.terrainData.GetHeights(0, 0, t.terrainData.heightmapWidth, t.terrainData.heightmapHeight).Cast<float>();
                line += $" heights={heights.Min():0.####}..{heights.Max():0.####}";
            }
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent. The
    /// object is switched off before any component is added, and scripts added later get OnEnable
    /// and Start only once it is active in hierarchy.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Size is in world units around the object's position plus center; the engine's boxes do not
    /// turn with the object, so a rotated object keeps an axis-aligned box.
    /// </summary>
    static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Button(string name, Action onClick, Transform parent = null, bool active = true)
    {
        // New buttons start interactable; active false builds the button hidden even under an
        // active parent.
        var go = Obj(name, parent, active: active);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static Text Label(string name, string text, Transform parent)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Only the root takes the active flag; the label and buttons follow it through
    /// activeInHierarchy, so one SetActive shows or hides the whole panel.
    /// </summary>
    static GameObject Panel(string name, string text, bool active, params (string name, Action onClick)[] buttons)
    {
        var panel = Obj(name, active: active);
        Label(name + "Text", text, panel.transform);
        foreach (var b in buttons) Button(b.name, b.onClick, panel.transform);
        return panel;
    }

    static void MainMenu()
    {
        var handler = Obj("MainMenuHandler");
        var menu = handler.AddComponent<MainMenuHandler>();
        var buttons = handler.AddComponent<MainMenuButtons>();
        // The exit dialogue is built and then taken out of the scene by Engine.Prefab, so it gets
        // no frames and neither show nor click can find it; Object.Instantiate puts a copy named
        // ExitDialogue(Clone) into the scene.
        handler.AddComponent<MainMenuBackHandler>().ExitDialogue = Engine.Prefab(Panel("ExitDialogue", "Do you want to exit?", true));
        handler.AddComponent<PersistanceStoragePath>();
        Panel("RateUsDialogue", "Enjoying the game? Rate us!", true, ("RateUsButton", buttons.RateUsButtonClick), ("CloseRateUsButton", buttons.CloseRateUs));
        Panel("Menu", "Main menu", true, ("StartButton", buttons.StartButtonPressed), ("StoreButton", buttons.StoreButtonPressed),
            ("ProductsButton", buttons.ProductsPurchaseButtonPressed), ("MoreAppsButton", buttons.MoreAppsButtonClick),
            ("MoreAppsCBButton", buttons.MoreAppsCBButtonClick), ("PrivacyPolicyButton", buttons.PrivacyPolicyButtonPress),
            ("FBButton", buttons.FBButtonClick), ("TwitterButton", buttons.TwitterButtonClick), ("GPlusButton", buttons.GPlusButtonClick),
            ("GameCompleteAdButton", buttons.ShowGameCompleteAd), ("AdsTestButton", menu.LoadAdsTestSceneWithLoadingScreen));
    }

    static void LevelSelection()
    {
        var handler = Obj("LevelSelectionHandler").AddComponent<LevelSelectionHandler>();
        handler.LevelButtons = new LevelSelectionButton[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            // A copy of the counter for each lambda: a for loop's variable is shared across
            // passes, so capturing i would hand every button LevelCount. Buttons are named from 1
            // while the level passed is 0-based, so Level1 passes 0.
            int level = i;
            var button = Button("Level" + (i + 1), () => handler.LevelButtonPressed(level));
            handler.LevelButtons[i] = button.AddComponent<LevelSelectionButton>();
            // The lock marker is a child of its button, named Lock1, Lock2 and so on.
            handler.LevelButtons[i].Lock = Obj("Lock" + (i + 1), button.transform);
        }
    }

    static void ProductPurchase()
    {
        var handler = Obj("ProductPurchase");
        var scene = handler.AddComponent<ProductSceneHandler>();
        var shop = handler.AddComponent<ProductsPurchaseHandler>();
        // Fuel and Turbo are consumable; Fuel costs coins only, Turbo diamonds only, and the
        // Golden Bucket can be bought either way.
        shop.Products = new[]
        {
            new ProductInfo { ProductName = "Fuel", Consumeable = true, PurchaseWithCoins = true, PriceInCoins = 100 },
            new ProductInfo { ProductName = "Golden Bucket", PurchaseWithCoins = true, PriceInCoins = 500, PurchaseWithDiamonds = true, PriceInDiamonds = 50 },
            new ProductInfo { ProductName = "Turbo", Consumeable = true, PurchaseWithDiamonds = true, PriceInDiamonds = 20 },
        };
        for (int i = 0; i < shop.Products.Length; i++)
        {
            // id is copied for the closures below for the same reason as in LevelSelection; rows
            // are named Product0 upward, matching the product index.
            int id = i;
            string p = "Product" + i;
            // Each row's labels start empty; the names Product0Name, Product0Coins and so on make
            // them findable with show.
            var ui = Obj(p).AddComponent<ProductUI>();
            ui.Name = Label(p + "Name", "", ui.transform);
            ui.PriceInCoins = Label(p + "Coins", "", ui.transform);
            ui.PriceInDiamonds = Label(p + "Diamonds", "", ui.transform);
            ui.ConsumablePurchasedCount = Label(p + "Count", "", ui.transform);
            ui.NonConsumableLockedImage = Obj(p + "Locked", ui.transform);
            ui.NonConsumablePurchasedImage = Obj(p + "Purchased", ui.transform);
            shop.Products[i].Product = ui;
            shop.Products[i].DoesContainsUI = true;
            Button("BuyWithCoins" + i, () => shop.PurchaseProductWithCoinsWithProductId(id), ui.transform);
            Button("BuyWithDiamonds" + i, () => shop.PurchaseProductWithDiamondsWithProductId(id), ui.transform);
        }
        Button("BackButton", scene.StoreBackPressed);
    }

    // Layout: the terrain spans x and z 0..32 with its top at y 0; the levels' marker area lies at
    // z -4, the vehicles are parked at z -14, and the finish triggers stand on the terrain at z 24.
    static void Gameplay()
    {
        var screens = Obj("GamePlaySceneHandler").AddComponent<GameplayScreensHandler>();
        screens.GiveCardOnLevelComplete = true;

        var ground = Obj("Terrain", tag: "Terrain");
        var terrain = ground.AddComponent<Terrain>();
        // 33 samples a side over 32 units gives one sample per world unit, so world x maps to
        // column round(x / 32 * 32) = x; a normalized height of 1 stands for 10 units.
        terrain.terrainData = new TerrainData(33, new Vector3(32, 10, 32));
        var flat = new float[33, 33];
        // Fills the 33 by 33 array through one index: i / 33 is the row and i % 33 the column, so
        // i = 34 sets [1, 1]. Starting at 0.2 leaves room to dig down, since heights are held
        // between 0 and 1.
        for (int i = 0; i < flat.Length; i++) flat[i / 33, i % 33] = 0.2f;
        terrain.terrainData.SetHeights(0, 0, flat);
        ground.AddComponent<ResetTerrainHeight>();
        // The physics ground is this box, 32 by 1 by 32 centred at (16, -0.5, 16), so it spans y
        // -1..0; terrain heights matter only to the scripts that read them.
        Box(ground, 32, 1, 32).center = new Vector3(16, -0.5f, 16);

        // Each level: where the markers wait, its marker points, the dig area and the finish
        // triggers. The leveling Exit switches itself off, so the roller finishes at RollerExit.
        screens.Levels = new GameObject[LevelCount];
        screens.MarkerPointsObj = new GameObject[LevelCount];
        var digAreas = new GameObject[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            var level = screens.Levels[i] = Obj("Level" + (i + 1));
            Obj("MarkerObjPos", level.transform, 4, 1, -4);
            // The one digAreas array is handed to every level's VehicleEnterCheck below; when
            // Level1 gets it, entry 1 is still empty, but the same array is filled by the next
            // pass before any frame runs.
            digAreas[i] = Obj("DigArea", level.transform, 8, 0, 4);
            foreach (var (name, x) in new[] { ("Exit", 8f), ("RollerExit", 14f), ("ExitRip", 20f) })
            {
                var finish = Obj(name, level.transform, x, 1, 24);
                // Each finish trigger is 4 by 6 by 4 at y 1, so it reaches from y -2 to 4; with no
                // Rigidbody on the level, it only meets colliders under a Rigidbody, such as the
                // vehicles' parts and the character.
                Box(finish, 4, 6, 4, true);
                finish.AddComponent<TaskCompleteChecker>();
            }
            var points = screens.MarkerPointsObj[i] = Obj("MarkerPoints", level.transform);
            for (int p = 0; p < 2; p++)
            {
                // Two points per level at x 10 and 14 (10 + 4p) and z -4, each a solid box tagged
                // PlaceMarker with a Flag child.
                var point = Obj("MarkerPoint" + (p + 1), points.transform, 10 + 4 * p, 1, -4, "PlaceMarker");
                Box(point, 1, 1, 1);
                Obj("Flag", point.transform);
            }
            level.AddComponent<VehicleEnterCheck>().ExcavatorArea = digAreas;
        }
        screens.Markers = Obj("Markers");
        for (int m = 0; m < 2; m++)
            Obj("Marker" + (m + 1), screens.Markers.transform, 2 * m, 0, 0, "Marker").AddComponent<CapsuleCollider>().size = new Vector3(0.5f, 2, 0.5f);

        // The character stands at (0, 1, -8); its Rigidbody makes its box take part in contacts
        // and triggers.
        var character = screens.Character = Obj("Character", null, 0, 1, -8);
        Box(character, 1, 2, 1);
        character.AddComponent<Rigidbody>();
        var driver = character.AddComponent<ControlVehicleCharacter>();
        var ray = character.AddComponent<RayCharacter>();
        ray.Hand = Obj("Hand", character.transform, 0.8f, 0, 0.5f);
        driver.MainCam = Obj("MainCamera", null, 0, 5, -14);
        driver.MainCam.AddComponent<SmoothFollow>();
        driver.MainCam.AddComponent<RCC_Camera>().enabled = false;

        // One array serves as both screens.Vehicles and driver.Machines, so an index means the
        // same machine to both: 0 excavator, 1 road roller, 2 truck, 3 leveler/ripper. The bucket,
        // roller and arms below are hung on these indices.
        screens.Vehicles = driver.Machines = new GameObject[4];
        string[] names = { "Excavator", "RoadRoller", "Truck", "LevelerRipper" };
        for (int v = 0; v < 4; v++)
        {
            // Vehicles stand 8 units apart, from x 0 to 24 at z -14; only the road roller gets a
            // tag of its own.
            var vehicle = screens.Vehicles[v] = Obj(names[v], null, 8 * v, 1, -14, v == 1 ? "RoadRoller" : "Untagged");
            // The leveler/ripper's body collider is a child: the finish triggers go by its arms' tags.
            Box(v == 3 ? Obj("Body", vehicle.transform) : vehicle, 2, 2, 4);
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<RCC_CarControllerV3>();
            // Each vehicle gets an Entrance trigger 2.5 units along its x and an Exit point 5
            // units out, both children so they move with it.
            Box(Obj("Entrance", vehicle.transform, 2.5f, 0, 0, "Entrance"), 2, 2, 2, true);
            Obj("Exit", vehicle.transform, 5, 0, 0);
        }
        // The bucket sits at local z 3.5 of the excavator, so at world (0, 1, -10.5) while the
        // excavator is parked.
        var bucket = Obj("Bucket", screens.Vehicles[0].transform, 0, 0, 3.5f);
        Box(bucket, 1, 1, 1);
        var deformer = bucket.AddComponent<TerrainDeformer>();
        deformer.CraterTexture = new Texture2D(5, 5);
        deformer.AlphaIntensity = 0.05f;
        deformer.targetTerrain = terrain;
        var digPoint = Obj("DigPoint", bucket.transform, 0, -0.5f, 0);
        // The dig point is a 0.8 by 0.5 by 0.8 trigger half a unit under the bucket.
        Box(digPoint, 0.8f, 0.5f, 0.8f, true);
        digPoint.AddComponent<DisableCollider>();
        digPoint.AddComponent<DiggTerrainDeActive>();
        var digRaise = digPoint.AddComponent<increaseterrain>();
        digRaise.myterrain = terrain;
        // Turning increaseterrain off stops only its Update raising; disabled scripts on active
        // objects still get OnTriggerEnter, so the dig point still counts digs.
        digRaise.enabled = false;
        Obj("Roller", screens.Vehicles[1].transform, 0, 0, 3).AddComponent<RollerRay>();

        // One JoystickCharacter object serves both scripts; the pick, drop and enter buttons under
        // it start hidden.
        var onFoot = screens.CharacterControl = driver.JoystickCharacter = Obj("JoystickCharacter");
        ray.PickButton = Button("PickButton", screens.PickMarker, onFoot.transform, false);
        ray.DropButton = Button("DropButton", screens.DropMarker, onFoot.transform, false);
        driver.VehicleEntranceButton = Button("VehicleEntranceButton", driver.EnterInVehicle, onFoot.transform, false);
        Button("PauseButton", screens.PauseButtonPressed);
        screens.TaskImage = Obj("TaskImage");
        screens.TaskText = Label("TaskText", "", screens.TaskImage.transform);
        screens.ArrowTask = Obj("ArrowTask");
        screens.ArrowVehicle = driver.MainArrowObject = Obj("ArrowVehicle", active: false);

        // The driving canvas starts off, hiding MoveCarControl and every control under it; the
        // ExitButton is kept outside it, at the top level.
        var rcc = driver.RCCCanvas = Obj("RCCCanvas", active: false);
        screens.MoveCarControl = driver.VehicleControl = Obj("MoveCarControl", rcc.transform);
        driver.ExitButton = Button("ExitButton", screens.ExitCharacter, null, false);
        screens.MovingVehicleButton = Button("MovingVehicleButton", screens.MoveCarControlActive, rcc.transform, false);
        screens.ExcavationButton = driver.ExcavationControl = Button("ExcavationButton", screens.ExcavatorControl, rcc.transform, false);
        screens.TruckButton = driver.TruckControl = Button("TruckButton", screens.DumpTruckControl, rcc.transform, false);
        screens.LevelRiprringButton = driver.LevelingControl = Button("LevelRiprringButton", screens.LevelRipperControl, rcc.transform, false);
        screens.ExcavatorControl1 = Obj("ExcavatorControl1", rcc.transform, active: false);
        screens.ExcavatorControl2 = Obj("ExcavatorControl2", rcc.transform, active: false);
        screens.TruckControl = Obj("TruckControl", rcc.transform, active: false);
        screens.LevelRipControl = Obj("LevelRipControl", rcc.transform, active: false);
        screens.LevelRipControl.AddComponent<CNJoystick>();

        // The leveler's blade points down and the ripper is raised (a quarter turn); the joystick
        // eases each arm between its two limit turns.
        var arms = screens.LevelRipControl.AddComponent<LevelRipControl>();
        Transform leveler = screens.Vehicles[3].transform;
        // With vehicle 3 at (24, 1, -14), the leveler arm sits at world (24, 2.5, -11) and the
        // ripper arm at (24, 2.5, -17).
        arms.LevelerObj = Obj("LevelerArm", leveler, 0, 1.5f, 3, "Leveler");
        arms.LevelerObj.AddComponent<LevelerRay>();
        Box(arms.LevelerObj, 1, 1, 1);
        arms.RipperObj = Obj("RipperArm", leveler, 0, 1.5f, -3, "Ripper");
        arms.RipperObj.AddComponent<RippingRay>().TerrainData = terrain;
        Box(arms.RipperObj, 1, 1, 1);
        var ripRaise = arms.RipperObj.AddComponent<increaseterrain>();
        ripRaise.myterrain = terrain;
        ripRaise.enabled = false;
        // The four limits sit at the vehicle's origin and only their turns matter: the ripper arm
        // starts at its RipperLimit turn, and the unturned leveler arm matches LevelerLower and
        // LowerLimit.
        arms.RipperLimit = Obj("RipperLimit", leveler);
        arms.LowerLimit = Obj("LowerLimit", leveler);
        arms.LevelerLimit = Obj("LevelerLimit", leveler);
        arms.LevelerLower = Obj("LevelerLower", leveler);
        arms.RipperLimit.transform.localRotation = arms.RipperObj.transform.localRotation = Quaternion.Euler(90, 0, 0);
        arms.LevelerLimit.transform.localRotation = Quaternion.Euler(-90, 0, 0);

        // The pause, complete and fail panels are built active and the card panel hidden; their
        // restart and home buttons carry distinct names so that click picks the one wanted rather
        // than the first made.
        screens.PauseScreen = Panel("PauseScreen", "Paused", true, ("ResumeButton", screens.ResumeButtonPressed),
            ("PauseRestartButton", screens.RestartButtonPressed), ("PauseHomeButton", screens.HomeButtonPressed),
            ("GiveUpButton", screens.LevelDidFailedNonStatic));
        screens.GCScreen = Panel("GameCompleteScreen", "Level complete", true, ("NextButton", screens.NextLevelButtonPressed),
            ("CompleteRestartButton", screens.RestartButtonPressed), ("CompleteHomeButton", screens.HomeButtonPressed));
        screens.GFScreen = Panel("GameFailScreen", "Level failed", true, ("FailRestartButton", screens.RestartButtonPressed),
            ("FailHomeButton", screens.HomeButtonPressed));
        screens.RandomCardScreen = Panel("RandomCardScreen", "A reward card for you", false, ("GiftButton", screens.GiftDidGivenNonStatic));
    }
}
