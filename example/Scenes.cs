// The scenes "Loading", "Menu" and "Game" built in code, in place of Unity's scene files: the
// objects, their components and the fields a scene would set. Art is blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Example
{
    public static class Scenes
    {
        /// <summary>
        /// Associates each scene name with the method that builds its objects.
        /// </summary>
        public static void Register()
        {
            Host.AddScene("Loading", Loading);
            Host.AddScene("Menu", Menu);
            Host.AddScene("Game", Game);
        }

        static void Loading()
        {
            // The loading scene holds only the ad manager and the scene loader.
            Obj("AdManager").AddComponent<AdManager>();
            Obj("LoadScene").AddComponent<LoadScene>();
        }

        static void Menu()
        {
            Transform canvas = Canvas();
            // The loading text sits at the screen centre, (960, 540) of 1920 x 1080, and starts
            // empty.
            Obj("Loader").AddComponent<Loader>().loadingText = Label("LoadingText", canvas, 960, 540, "");
            Obj("SceneChanger").AddComponent<SceneChanger>().loadingTime = 10;
        }

        // --- helpers -------------------------------------------------------------------------

        static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            // The parent is set before the local position, so x, y and z are relative to the
            // parent. With no parent they are world coordinates.
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>
        /// Adds the component, lets the caller fill its fields, and returns it. This lets Game set
        /// a component up inside one expression.
        /// </summary>
        static T With<T>(this GameObject go, Action<T> set) where T : Component
        {
            T c = go.AddComponent<T>();
            set(c);
            return c;
        }

        /// <summary>
        /// Sprites carry only a name, which Look prints in brackets.
        /// </summary>
        static Sprite Art(string name) { return new Sprite { name = name }; }

        static Transform Canvas()
        {
            GameObject go = new GameObject("Canvas");
            // Adding a RectTransform first makes this a screen object for Shell's Find and Look.
            // Its size follows Screen.width and Screen.height.
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            go.AddComponent<Canvas>();
            go.AddComponent<GraphicRaycaster>();
            return go.transform;
        }

        // A UI object at a screen position, relative to its parent.
        static GameObject UI(string name, Transform parent, float x, float y, float w = 160, float h = 60)
        {
            // The RectTransform is added before parenting, so the object counts as a screen
            // object. SetParent comes before localPosition so x and y are offsets from the parent.
            // Default size is 160 x 60.
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        static Text Label(string name, Transform parent, float x, float y, string text)
        {
            Text t = UI(name, parent, x, y).AddComponent<Text>();
            t.text = text;
            return t;
        }

        static Image Picture(string name, Transform parent, float x, float y, Sprite sprite, float size = 60)
        {
            Image i = UI(name, parent, x, y, size, size).AddComponent<Image>();
            i.sprite = sprite;
            return i;
        }

        static Button Click(string name, Transform parent, float x, float y, UnityAction onClick)
        {
            // The Image gives the button a graphic, and the listener is what Shell's click
            // invokes.
            GameObject go = UI(name, parent, x, y);
            go.AddComponent<Image>();
            Button b = go.AddComponent<Button>();
            b.onClick.AddListener(onClick);
            return b;
        }

        static EventTrigger Pointer(GameObject go, UnityAction<BaseEventData> down, UnityAction<BaseEventData> up)
        {
            EventTrigger t = go.AddComponent<EventTrigger>();
            // Adds one entry for pointer-down and one for pointer-up. Item1 of each pair is the
            // event type and Item2 is its callback. Shell's down and up commands reach these
            // through the EventTrigger's pointer handlers.
            foreach (var e in new[] { (EventTriggerType.PointerDown, down), (EventTriggerType.PointerUp, up) })
            {
                EventTrigger.Entry entry = new EventTrigger.Entry { eventID = e.Item1 };
                entry.callback.AddListener(e.Item2);
                t.triggers.Add(entry);
            }
            return t;
        }

        static GameObject Panel(string name, Transform parent, bool active)
        {
            // Full-screen, with its starting visibility set here.
            GameObject go = UI(name, parent, 0, 0, Screen.width, Screen.height);
            go.SetActive(active);
            return go;
        }

        static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            BoxCollider c = go.AddComponent<BoxCollider>();
            c.center = center;
            c.size = size;
            c.isTrigger = trigger;
            return c;
        }

        static Rigidbody Body(GameObject go, bool kinematic, float mass = 1)
        {
            Rigidbody b = go.AddComponent<Rigidbody>();
            b.isKinematic = kinematic;
            // Gravity is always off for bodies built here. Mass defaults to 1.
            b.useGravity = false;
            b.mass = mass;
            return b;
        }

        static Joystic Stick(string name, Transform parent, float x, Canvas canvas)
        {
            // A 300 x 300 stick at height 200 with a 120 x 120 knob child. The knob's name swaps
            // "Stick" for "Knob", so "MoveStick" gets "MoveKnob". Pressing the knob calls
            // MovingJoystic and releasing it calls LetGo.
            GameObject go = UI(name, parent, x, 200, 300, 300);
            Joystic j = go.AddComponent<Joystic>();
            j.myCanvas = canvas;
            j.radius = 10;
            GameObject knob = UI(name.Replace("Stick", "Knob"), go.transform, 0, 0, 120, 120);
            knob.AddComponent<Image>();
            knob.AddComponent<Stic>();
            Pointer(knob, j.MovingJoystic, d => j.LetGo());
            return j;
        }

        // --- the game scene ----------------------------------------------------------------------

        // One catalogue item: a body, a ground box and a floating (hand) box, a mesh, the recipe
        // ("WoodPile:2 Plastic:1").
        static T Item<T>(Transform holder, string name, string recipe, Action<T> set = null) where T : Item
        {
            // Each new entry goes 20 units along x past those already in the holder. The third
            // child lands at local x 40, world x 5040, since the holder sits at 5000. Parts get no
            // "Item" tag.
            GameObject go = Obj(name, holder, holder.childCount * 20);
            T item = go.AddComponent<T>();
            if (!(item is Buildable)) go.tag = "Item";
            item.baseObject = go;
            item.itemName = name;
            item.itemImage = Art(name);
            item.body = Body(go, true);
            item.isCraftable = recipe != null;
            // Each recipe word must be NAME:COUNT. "WoodPile:2 Plastic:1" gives names {WoodPile,
            // Plastic} and amounts {2, 1}. A null recipe gives empty arrays and isCraftable false.
            string[] parts = (recipe ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            item.craftingItemNames = parts.Select(p => p.Split(':')[0]).ToArray();
            item.craftingItemAmount = parts.Select(p => int.Parse(p.Split(':')[1])).ToArray();
            MeshRenderer mesh = go.AddComponent<MeshRenderer>();
            mesh.sharedMaterial = new Material(name);
            // Action items get a solid 0.4 ground box and a larger 0.6 hand trigger. The hand
            // trigger starts disabled.
            if (item is ActionItem a)
            {
                a.groundCollider = Box(go, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f), false);
                a.handCollider = Box(go, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), true);
                a.handCollider.enabled = false;
                a.itemMeshRenderer = mesh;
            }
            // The caller's setter runs last, so it can change anything set above. Spear and Hook
            // use this to make the ground box a trigger.
            set?.Invoke(item);
            return item;
        }

        // A part: a preview box (trigger) and a ground box of the same size, and its overlap
        // detector inside them, on the Ignore Raycast layer.
        static T Part<T>(Transform holder, string name, string recipe, Vector3 center, Vector3 size, Action<T> set) where T : Buildable
        {
            return Item<T>(holder, name, recipe, b =>
            {
                // Parts keep their recipe arrays but are marked not craftable, whatever recipe is
                // passed.
                b.isCraftable = false;
                b.buildingMesh = b.GetComponent<MeshRenderer>();
                // The preview box is a trigger. The solid box of the same size and the nav
                // obstacle start disabled.
                b.buildingCollider = Box(b.gameObject, center, size, true);
                b.groundCollider = Box(b.gameObject, center, size, false);
                b.groundCollider.enabled = false;
                b.navObstacle = b.gameObject.AddComponent<NavMeshObstacle>();
                b.navObstacle.enabled = false;
                GameObject detector = Obj("Detector", b.transform);
                detector.layer = 2;
                // The detector box is shrunk by 0.2, 0.1 and 0.2. The raft's 2 x 0.4 x 2 becomes
                // 1.8 x 0.3 x 1.8, so a part resting against a neighbour does not overlap it.
                Box(detector, center, size - new Vector3(0.2f, 0.1f, 0.2f), true);
                b.colliderDetector = detector.AddComponent<BuildingColliderDetector>();
                set(b);
            });
        }

        static void Game()
        {
            // The build controller, then the saves: their Start begins (or loads) a game once the
            // parts are listed, before the controller turns to the menu, and before the camera
            // takes the player's held item.
            BuildController build = Obj("BuildController").AddComponent<BuildController>();
            Obj("SaveGameManager").AddComponent<SaveGameManager>();

            // The world.
            GameObject water = Obj("Water");
            water.tag = "Water";
            // A 1000 x 1000 trigger one unit below sea level stands for the water surface.
            Box(water, new Vector3(0, -1, 0), new Vector3(1000, 1, 1000), true);
            GameObject bottom = Obj("BottomSea", null, 0, -50);
            bottom.tag = "BottomSea";
            // A solid floor 50 units down, tagged BottomSea.
            Box(bottom, Vector3.zero, new Vector3(1000, 1, 1000), false);
            GameObject drain = Obj("Drain", null, 0, 0, -100);
            drain.tag = "Destroy";
            // A trigger wall 100 units behind the origin, 1000 wide, 20 high and 2 deep, tagged
            // Destroy.
            Box(drain, Vector3.zero, new Vector3(1000, 20, 2), true);
            GameObject map = Obj("Map");
            Obj("MapController").With<MapController>(m =>
            {
                // World lists as placed parts the objects whose parent is named "Map", which is
                // this object.
                m.mapObject = map;
                m.defaultSpawnPoint = Obj("SpawnPoint").transform;
                m.waterHeight = 0;
            });

            // The catalogue, far from the play area.
            Transform holder = Obj("ItemHolder", null, 5000).transform;
            // "Empty Slot" is the first entry and has no recipe.
            Item<Item>(holder, "Empty Slot", null);
            // Plastic and WoodPile stack up to 10.
            Item<OnWaterItem>(holder, "Plastic", null, i => { i.isStackable = true; i.MAX_STACK_AMOUNT = 10; });
            Item<WoodPile>(holder, "WoodPile", null, i => { i.isStackable = true; i.MAX_STACK_AMOUNT = 10; });
            Item<Food>(holder, "RawFish", null, f =>
            {
                // The raw image is the item's own image; the cooked one is separate art.
                f.rawImage = f.itemImage;
                f.cookedImage = Art("CookedFish");
                f.rawTexture = new Texture { name = "RawFish" };
                f.cookedTexture = new Texture { name = "CookedFish" };
                f.cookingTime = 5;
            });
            // The raft is kept because the hammer below takes it as the part it builds.
            Buildable raft = Part<Buildable>(holder, "Raft", "WoodPile:2", new Vector3(0, -0.25f, 0), new Vector3(2, 0.4f, 2), b =>
            {
                b.canBuildOnTop = true;
                b.canHaveItemOnTop = true;
            });
            Part<Fillar>(holder, "Fillar", "WoodPile:2", new Vector3(0, 1, 0), new Vector3(0.4f, 2, 0.4f), f =>
            {
                f.needBase = true;
                f.collidersToActiveOnBuild = Obj("BuildColliders", f.transform).transform;
                // The top box sits 2 units up under BuildColliders and starts disabled.
                Box(Obj("Top", f.collidersToActiveOnBuild, 0, 2), Vector3.zero, new Vector3(1, 0.1f, 1), false).enabled = false;
            });
            Part<CampFire>(holder, "CampFire", "WoodPile:1 Plastic:1", new Vector3(0, 0.25f, 0), new Vector3(1, 0.5f, 1), c =>
            {
                c.shouldStick = false;
                c.firePower = 1;
                // The cooking spot is 0.6 units above the fire.
                c.placeForItem = Obj("PlaceForItem", c.transform, 0, 0.6f).transform;
            });
            Item<BuildingHammer>(holder, "Hammer", "WoodPile:1 Plastic:1", h => h.buildingObjectPrefab = raft);
            Item<Crowbar>(holder, "Crowbar", "WoodPile:1 Plastic:2");
            Item<Cup>(holder, "Cup", "Plastic:1", c => { c.itemEmptyImage = c.itemImage; c.itemFullImage = Art("FullCup"); });
            Item<FishingRod>(holder, "FishingRod", "WoodPile:1 Plastic:1");
            // The spear's ground box becomes a trigger after Item has built it solid.
            Item<AttackItem>(holder, "Spear", "WoodPile:2 Plastic:1", a => { a.attackDamage = 10; a.groundCollider.isTrigger = true; });
            Hook hook = Item<Hook>(holder, "Hook", "WoodPile:1 Plastic:1", h =>
            {
                // The hook is heavy at mass 20, and its line renderer is added here.
                h.body.mass = 20;
                h.groundCollider.isTrigger = true;
                h.lineRenderer = h.gameObject.AddComponent<LineRenderer>();
            });
            // Only direct children of the holder are listed, inactive ones included. Child order
            // is creation order, so "Empty Slot" comes first.
            holder.gameObject.With<ItemHolder>(i => i.items = holder.GetComponentsInChildren<Item>(true).Where(x => x.transform.parent == holder).ToArray());

            Obj("WaterItemSpawner").With<WaterItemSpawner>(w =>
            {
                w.waterObject = water;
                // The spawner names must match catalogue item names. It spawns at a gap of 4.
                w.itemNames = new[] { "WoodPile", "Plastic" };
                w.timeBeetwenSpawn = 4;
            });
            Obj("Inventory").With<Inventory>(i => i.inventoryParentObject = Obj("InventoryItems").transform);

            // The player, the camera and the shark.
            GameObject playerObject = Obj("Player");
            playerObject.tag = "Player";
            playerObject.AddComponent<Animator>();
            PlayerBehaviour player = playerObject.AddComponent<PlayerBehaviour>();
            // The player body is non-kinematic. The 1.8-tall box is centred at 0.9, so it stands
            // on the origin.
            player.body = Body(playerObject, false);
            player.collider = Box(playerObject, new Vector3(0, 0.9f, 0), new Vector3(0.6f, 1.8f, 0.6f), false);
            player.arm = Obj("Arm", player.transform, 0.4f, 1.2f, 0.4f).transform;
            player.head = Obj("Head", player.transform, 0, 1.6f).transform;

            GameObject cameraObject = Obj("Main Camera");
            // The MainCamera tag is what Camera.main finds, which Shell uses to place world
            // objects on the screen.
            cameraObject.tag = "MainCamera";
            Camera camera = cameraObject.AddComponent<Camera>();
            CameraController cameraController = cameraObject.With<CameraController>(c =>
            {
                c.target = playerObject;
                c.cameraHand = Obj("CameraHand", cameraObject.transform, 0.3f, -0.3f, 0.5f).transform;
            });

            // The shark starts 30 units ahead, 0.3 below the surface.
            GameObject sharkObject = Obj("Shark", null, 0, -0.3f, 30);
            sharkObject.tag = "Enemy";
            Shark shark = sharkObject.AddComponent<Shark>();
            shark.anim = sharkObject.AddComponent<Animator>();
            shark.navMeshPosition = sharkObject.With<NavMeshAgent>(a => a.speed = 3);
            shark.body = Body(sharkObject, false);
            // From under the water up to where a held weapon is.
            shark.collider = Box(sharkObject, new Vector3(0, 0.9f, 0), new Vector3(1, 2.4f, 3), true);

            GameObject music = Obj("MusicController");
            music.AddComponent<MusicController>().audioSource = music.AddComponent<AudioSource>();
            for (int i = 1; i <= 2; i++)
                Obj("MenuMusic" + i, music.transform).With<MusicClip>(m => { m.place_id = "Menu"; m.clip = AudioClip.Create("MenuMusic" + i, 44100 * 60, 1, 44100, false); });
            FPS fps = Obj("FPS").AddComponent<FPS>();

            // The screen. Positions are in screen pixels from the bottom left of 1920 x 1080.
            Transform canvas = Canvas();
            Canvas screen = canvas.GetComponent<Canvas>();
            // The canvas camera is the main camera.
            screen.worldCamera = camera;

            // The first four panels start active and the pop-up panels start hidden.
            GameObject menuPanel = Panel("MenuPanel", canvas, true);
            GameObject gamePanel = Panel("GamePanel", canvas, true);
            GameObject optionsPanel = Panel("OptionsPanel", canvas, true);
            GameObject loadingPanel = Panel("LoadingPanel", canvas, true);
            GameObject newGamePanel = Panel("NewGamePanel", canvas, false);
            GameObject loadGamePanel = Panel("LoadGamePanel", canvas, false);
            GameObject pausePanel = Panel("PausePanel", canvas, false);
            GameObject deadPanel = Panel("DeadPanel", canvas, false);
            GameObject optionsPopUpPanel = Panel("OptionsPopUpPanel", canvas, false);
            GameObject buildingPanel = Panel("BuildingPanel", canvas, false);

            // The HUD: bars, messages, sticks, the action button and the fast slots.
            GameObject mobile = UI("MobileInterface", gamePanel.transform, 0, 0, Screen.width, Screen.height);
            Text hp = Label("HPText", gamePanel.transform, 100, 1000, "");
            Text hunger = Label("HungerText", gamePanel.transform, 300, 1000, "");
            Text thirst = Label("ThirstText", gamePanel.transform, 500, 1000, "");
            Text communicat = Label("CommunicatText", gamePanel.transform, 960, 900, "");
            // Move stick on the left at x 250, look stick on the right at x 1670.
            player.moveJoyistic = Stick("MoveStick", mobile.transform, 250, screen);
            player.rotationJoyistic = Stick("LookStick", mobile.transform, 1670, screen);
            // Pressing and releasing the action button map straight to the player's action press
            // and release.
            Pointer(Picture("ActionButton", mobile.transform, 1500, 450, Art("Action"), 140).gameObject, d => player.PressAction(), d => player.ReleaseAction());
            GameObject crosshair = Picture("Crosshair", mobile.transform, 960, 540, Art("Crosshair")).gameObject;
            // The crosshair's radial fill drives its own Image. It starts hidden.
            hook.crosshair = crosshair.With<RadialSlider>(r => r.fill = crosshair.GetComponent<Image>());
            crosshair.SetActive(false);

            // The inventory: its panel is the slot grid and the crafting panel; the fast slots sit
            // on the HUD. Both are built before the engine below hides them, so every slot has
            // woken first.
            GameObject slotManagerObject = UI("SlotManager", canvas, 0, 0, Screen.width, Screen.height);
            GameObject inventoryPanel = UI("InventoryPanel", slotManagerObject.transform, 0, 0, Screen.width, Screen.height);
            GameObject fastSlots = UI("FastSlots", mobile.transform, 0, 0, Screen.width, Screen.height);
            // The slot manager's grid size decides how many slots the loop below makes.
            SlotManager slotManager = slotManagerObject.AddComponent<SlotManager>();
            slotManager.fastSlots = fastSlots;
            for (int x = 0; x < slotManager.SLOT_SIZE_X; x++)
                for (int y = 0; y < slotManager.SLOT_SIZE_Y; y++)
                {
                    // Column 0 goes into the fast slots on the HUD and the rest into the inventory
                    // panel. Slot (2, 1) sits at (760, 240), 90 x 90 on a 100-pixel step.
                    GameObject go = UI("Slot" + x + "_" + y, x == 0 ? fastSlots.transform : inventoryPanel.transform, 560 + 100 * x, 140 + 100 * y, 90, 90);
                    go.tag = "Slot";
                    go.AddComponent<Image>();
                    // With runs at once, so x and y are this slot's values. Column 0 slots are the
                    // main ones.
                    Slot slot = go.With<Slot>(s => { s.x = x; s.y = y; s.isMainSlot = x == 0; });
                    UI("Icon" + x + "_" + y, go.transform, 0, 0, 70, 70).AddComponent<Image>();
                    // A count label sits at the slot's bottom right.
                    Label("Count" + x + "_" + y, go.transform, 30, -30, "");
                    Pointer(go, slot.Press, d => slot.UnPress());
                }
            slotManager.slotAboveAll = UI("SlotAboveAll", slotManagerObject.transform, 0, 0);
            Sprite empty = Art("None");
            CraftingInfoPanel crafting = inventoryPanel.With<CraftingInfoPanel>(c =>
            {
                c.emptyImage = empty;
                c.itemImage = Picture("CraftImage", inventoryPanel.transform, 1400, 800, empty);
                c.itemName = Label("CraftName", inventoryPanel.transform, 1550, 800, "");
                // Three needed-item pictures at x 1400, 1520 and 1640, each with a count label
                // below showing "-".
                c.neededItems = Enumerable.Range(0, 3).Select(i => Picture("Needed" + i, inventoryPanel.transform, 1400 + 120 * i, 680, empty)).ToArray();
                c.neededItemsCount = Enumerable.Range(0, 3).Select(i => Label("NeededCount" + i, inventoryPanel.transform, 1400 + 120 * i, 620, "-")).ToArray();
            });
            // The craft button is added once the panel component exists.
            crafting.craftButton = Click("CraftButton", inventoryPanel.transform, 1550, 520, crafting.PressCraftButton);
            Click("CloseInventoryButton", inventoryPanel.transform, 1800, 1000, slotManager.CloseInventory);
            Click("InventoryButton", mobile.transform, 1800, 1000, slotManager.OpenInventory);
            Click("CameraButton", mobile.transform, 1800, 900, cameraController.ChangeCameraMode);
            GameObject craftList = UI("CraftList", inventoryPanel.transform, 200, 540, 300, 900);
            // One craft row serves as the template for the list.
            craftList.With<CraftableItemsUI>(c => c.item = Row<ScrollItem>("CraftRow", craftList.transform, empty).gameObject);

            // Building: the part rows, and rotation.
            GameObject buildList = UI("BuildList", buildingPanel.transform, 200, 540, 300, 600);
            // The building list's template is the ScrollItemBuildable component of a single row.
            buildList.With<BuildingInfoPanel>(b => { b.emptyImage = empty; b.uiItemPrefab = Row<ScrollItemBuildable>("BuildRow", buildList.transform, empty); });
            Click("RotateLeftButton", buildingPanel.transform, 1300, 80, build.RotateLeft);
            Click("RotateRightButton", buildingPanel.transform, 1500, 80, build.RotateRight);

            // The engine with its models, controllers, views and pop-ups.
            GameObject engine = Obj("MVCEngine");
            MVCEngine mvc = engine.AddComponent<MVCEngine>();
            // The engine starts with the menu as its next view, capped at 60 frames per second.
            // Its logo view is a new hidden panel.
            mvc.DEBUG_MODE = true;
            mvc.lockFps = 60;
            mvc.NEXT_VIEW_NAME = MenuView.NAME;
            mvc.logoView = Panel("LogoView", canvas, false);
            mvc.loadingView = loadingPanel;
            Obj("PlayerModel", engine.transform).AddComponent<PlayerModel>();
            Obj("CharacterModel", engine.transform).With<CharacterModel>(m =>
                m.characters = new[] { VariableLibary.CHARACTER_NAMES.SKELETON, VariableLibary.CHARACTER_NAMES.NINJA }.Select(n => Obj(n, m.transform)).ToArray());
            Obj("GameController", engine.transform).AddComponent<GameController>();
            Obj("PlayerController", engine.transform).AddComponent<PlayerController>();

            // Each view or pop-up sits on its own child of the engine, named after its type.
            MenuView menu = View<MenuView>(engine, menuPanel);
            GameView game = View<GameView>(engine, gamePanel);
            View<OptionsView>(engine, optionsPanel);
            View<LoadingView>(engine, loadingPanel);
            game.hp = hp;
            game.hunger = hunger;
            game.thirst = thirst;
            game.communicat = communicat;
            game.mobileInterface = mobile;

            NewGamePopUp newGame = View<NewGamePopUp>(engine, newGamePanel);
            LoadGamePopUp loadGame = View<LoadGamePopUp>(engine, loadGamePanel);
            PausePopUp pause = View<PausePopUp>(engine, pausePanel);
            DeadPopUp dead = View<DeadPopUp>(engine, deadPanel);
            OptionsPopUp options = View<OptionsPopUp>(engine, optionsPopUpPanel);
            View<InventoryPopUp>(engine, inventoryPanel);
            View<BuildingPopUp>(engine, buildingPanel);

            Click("NewGameButton", menuPanel.transform, 960, 700, menu.NewGame);
            menu.loadButton = Click("LoadGameButton", menuPanel.transform, 960, 600, menu.LoadGame);
            Click("OptionsButton", menuPanel.transform, 960, 500, () => menu.ChangeView(OptionsView.NAME));
            Click("FacebookButton", menuPanel.transform, 960, 400, menu.OpenFB);
            // Quitting goes through the FPS component.
            Click("QuitButton", menuPanel.transform, 960, 300, fps.Quit);
            GameObject link = UI("LinkText", menuPanel.transform, 960, 150, 400, 60);
            // The link text carries markup with an anchor; testHref sits on the same object.
            link.AddComponent<TextPic>().text = "Made on a raft. <a href=Credits>Credits</a>";
            link.AddComponent<testHref>();

            Click("SensitivityButton", optionsPanel.transform, 960, 600, options.ShowOptionsUI);
            Click("BackButton", optionsPanel.transform, 960, 500, () => menu.ChangeView(MenuView.NAME));
            options.x = UI("SliderX", optionsPopUpPanel.transform, 960, 700).AddComponent<Slider>();
            options.y = UI("SliderY", optionsPopUpPanel.transform, 960, 600).AddComponent<Slider>();
            Click("ApplyButton", optionsPopUpPanel.transform, 960, 500, options.Apply);

            newGame.input = UI("NameInput", newGamePanel.transform, 960, 600, 400, 60).AddComponent<InputField>();
            // The name field starts as "NAME".
            newGame.input.text = "NAME";
            newGame.info = Label("InfoText", newGamePanel.transform, 960, 500, "");
            Click("CreateButton", newGamePanel.transform, 960, 400, newGame.CreateGame);
            Click("CloseNewGameButton", newGamePanel.transform, 1200, 400, () => newGame.Hide(NewGamePopUp.NAME));

            loadGame.saveContenerObject = UI("SaveList", loadGamePanel.transform, 960, 700, 500, 600);
            GameObject saveRow = UI("SaveRow", loadGame.saveContenerObject.transform, 0, 0, 480, 60);
            saveRow.AddComponent<Image>();
            saveRow.With<ScrollSave>(s =>
            {
                s.img = Picture("Icon", saveRow.transform, -200, 0, empty, 50);
                s.itemName = Label("SaveName", saveRow.transform, 40, 0, "");
                saveRow.AddComponent<Button>().onClick.AddListener(s.SelectSave);
            });
            // The save row is a hidden template kept as the prefab for listed saves.
            saveRow.SetActive(false);
            loadGame.saveInfoPrefab = saveRow;
            loadGame.loadButton = Click("LoadButton", loadGamePanel.transform, 800, 300, loadGame.LoadSave);
            Click("DeleteButton", loadGamePanel.transform, 1000, 300, loadGame.DeleteSave);
            Click("ExitButton", loadGamePanel.transform, 1200, 300, loadGame.Exit);

            Click("ContinueButton", pausePanel.transform, 960, 600, pause.Continue);
            Click("MenuButton", pausePanel.transform, 960, 500, pause.Menu);
            Click("DeadMenuButton", deadPanel.transform, 960, 500, dead.Menu);
        }

        // A list row template: its picture and name, and a button that selects it.
        static T Row<T>(string name, Transform list, Sprite empty) where T : ScrollItem
        {
            // Every row template sits 400 pixels up in its list, with the icon left of the name.
            GameObject row = UI(name, list, 0, 400, 280, 60);
            T item = row.AddComponent<T>();
            item.img = Picture("Icon", row.transform, -100, 0, empty, 50);
            item.itemName = Label("Name", row.transform, 40, 0, "");
            row.AddComponent<Button>().onClick.AddListener(item.SelectItem);
            return item;
        }

        static T View<T>(GameObject engine, GameObject panel) where T : MonoBehaviour
        {
            T c = Obj(typeof(T).Name, engine.transform).AddComponent<T>();
            // Look decides what is showing from mainObjectView, so each panel must be assigned
            // here.
            if (c is View v) v.mainObjectView = panel;
            if (c is PopUp p) p.mainObjectView = panel;
            return c;
        }
    }
}
