/*
 * Builds the three scenes in code for the engine host. Register maps each scene name to a builder,
 * and each builder first calls Ui for the camera, the _UI object, the navigation buttons and the
 * sound players, then creates its own objects and sets the game scripts' public fields directly.
 * The helpers stack: Make places an object, Box adds a touchable collider, Sprite and Collection
 * attach named sprite lists, Button adds a tk2dButton with a target and a message, and Animated
 * adds clips. Scripts later find objects by name, so the names given here are the ones their
 * lookups need.
 */
using System.Linq;
using UnityEngine;

// The scenes' content, built plainly in code: the objects, prefabs, sprite names, clips and colliders
// that the game's scripts find by name and are wired with.
public static class Scenes
{
    public static void Register()
    {
        // Loading a name that is not registered here fails in the engine with an error, so these
        // three names are the only scenes that can be loaded.
        Engine.RegisterScene("main", MainMenu);
        Engine.RegisterScene("sceneslice", Slice);
        Engine.RegisterScene(GameData.SCENE_ALNOTIA, SelectPilo);
    }

    // ---- plain building blocks ----

    public static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        // The parent is set before the position, so the given position is a world position and the
        // local one follows from the parent's.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    // An object the player can touch: a box collider of that size, with a tag.
    public static GameObject Box(string name, Vector3 position, float size, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = Make(name, position, parent);
        // The collider is a flat square, size by size and 0.1 deep; buttons use 0.2 and the menu
        // characters 0.4.
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
        go.AddComponent<Renderer>();
        go.tag = tag;
        return go;
    }

    public static tk2dSpriteCollectionData Collection(GameObject owner, params string[] names)
    {
        // Each call adds another collection component to the owner; StartCategory and Fruit below
        // call it once per category on the same object and keep each returned list.
        tk2dSpriteCollectionData data = owner.AddComponent<tk2dSpriteCollectionData>();
        data.spriteNames = names;
        return data;
    }

    public static tk2dSprite Sprite(GameObject go, params string[] names)
    {
        tk2dSprite sprite = go.AddComponent<tk2dSprite>();
        sprite.Collection = Collection(go, names);
        return sprite;
    }

    // A 2D button sprite that sends its message to the target when released over it.
    public static GameObject Button(string name, Vector3 position, GameObject target, string message, GameObject parent = null, params string[] sprites)
    {
        // Without sprite names the button's only sprite is its own name, and with a null target it
        // sends the message to itself.
        GameObject go = Box(name, position, 0.2f, "Untagged", parent);
        Sprite(go, sprites.Length > 0 ? sprites : new[] { name });
        tk2dButton button = go.AddComponent<tk2dButton>();
        button.targetObject = target ?? go;
        button.messageName = message;
        return go;
    }

    public static GameObject Animated(string name, GameObject parent, float length, params string[] clips)
    {
        // The animated object sits at its parent's position, and every clip gets the same length.
        GameObject go = Make(name, parent.transform.position, parent);
        Animation animation = go.AddComponent<Animation>();
        foreach (string clip in clips) animation.AddClip(clip, length);
        return go;
    }

    static AudioSource Sound(GameObject go)
    {
        return go.AddComponent<AudioSource>();
    }

    // What GameData's Awake and Start find in every scene: camera, _UI, forward and back buttons, sound players.
    public static GameData Ui()
    {
        // The camera is tagged MainCamera so that Camera.main finds it; MainMenu reads Camera.main
        // several times, which is why every builder calls Ui first.
        GameObject cam = Make("othoCamera", new Vector3(1.5f, 1f, -10f));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 1.2f;
        Make("SceneName", Vector3.zero);
        Make("BGSpriteGuide", Vector3.zero).AddComponent<Renderer>();

        GameObject ui = Make("_UI", Vector3.zero);
        GameData gameData = ui.AddComponent<GameData>();
        // bgSound and Shutter are prefabs, not scene objects; Shutter gets up and dn children that
        // its Shutter script holds.
        gameData.bgSound = Engine.Prefab("bgSound");
        Sound(gameData.bgSound);
        gameData.shutter = Engine.Prefab("Shutter");
        Shutter shutter = gameData.shutter.AddComponent<Shutter>();
        shutter.up = Make("up", Vector3.zero, gameData.shutter).transform;
        shutter.dn = Make("dn", Vector3.zero, gameData.shutter).transform;
        // Ads are not rebuilt: the banner prefabs are empty objects.
        gameData.adMobAndroidEventListener = Engine.Prefab("AdMobAndroidEventListener");
        gameData.adMobAndroidBanner = Engine.Prefab("AdMobAndroidBanner");
        gameData.adMobAndroidManager = Engine.Prefab("AdMobAndroidManager");
        UIControl control = ui.AddComponent<UIControl>();
        control.spriteBg = Make("SpriteBg", new Vector3(1.5f, 1f, 5f));
        control.spriteBg.AddComponent<Renderer>();

        foreach (string name in new[] { "SpriteForward", "SpriteBackward" })
        {
            // SpriteForward sits at x 3.4 and SpriteBackward at -0.4; each gets a TouchNext and
            // sends LoadScene to itself.
            Button(name, new Vector3(name == "SpriteForward" ? 3.4f : -0.4f, 0.05f, -1f), null, "LoadScene").AddComponent<TouchNext>();
        }
        // The back button exists but starts hidden, and its collider is off, so it cannot be
        // touched.
        GameObject.Find("SpriteBackward").renderer.enabled = false;
        GameObject.Find("SpriteBackward").collider.enabled = false;
        foreach (string name in new[] { "FxSound", "DialogSound" })
        {
            GameObject player = Make(name, Vector3.zero);
            Sound(player);
            player.AddComponent<FxPlay>();
        }
        return gameData;
    }

    // ---- main: the main menu ----

    public static void MainMenu()
    {
        Ui();
        GameObject game = Make("game", Vector3.zero);
        game.AddComponent<SoundMainManager>();
        MainSceneManager sceneManager = game.AddComponent<MainSceneManager>();

        // Character i sits at x 0.3 + 0.8i, so ts, alnotia, putty and pipi stand at 0.3, 1.1, 1.9
        // and 2.7, and i becomes its chID.
        string[] names = { "ts", "alnotia", "putty", "pipi" };
        sceneManager.ch = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            string n = names[i];
            GameObject ch = Box(n, new Vector3(0.3f + i * 0.8f, 1.6f, 0f), 0.4f);
            MainChController controller = ch.AddComponent<MainChController>();
            controller.chID = i;
            // Each animation name is the character's name plus a suffix, such as putty@dance, and
            // the same strings become the model's clips.
            controller.aniIdleName = n + "@idle";
            controller.aniDanceName = n + "@dance";
            controller.aniSuccessName = n + "@success";
            controller.aniJumpName = n + "@jump";
            controller.aniTrippingFrontName = n + "@tripping_front";
            controller.aniSliceName = n + "@slice";
            controller.chObj = Animated(n + "_model", ch, 1f, controller.aniIdleName, controller.aniDanceName,
                controller.aniSuccessName, controller.aniJumpName, controller.aniTrippingFrontName, controller.aniSliceName);
            sceneManager.ch[i] = ch;
        }

        // The category list: six buttons on a strip that drags sideways.
        GameObject category = Box("category", new Vector3(0f, 0.45f, 0f), 1f, "categorylist");
        // Box made the collider square; it is reshaped here into a strip 8 wide and 0.4 tall.
        category.GetComponent<BoxCollider>().size = new Vector3(8f, 0.4f, 0.1f);
        Sprite(category, "categorybar");
        CategoryController list = category.AddComponent<CategoryController>();
        list.main = Camera.main;
        list.endPoint = Make("endPoint", new Vector3(4.5f, 0.45f, 0f));
        // One particle prefab is shared by every category button.
        GameObject burst = Engine.Prefab("categoryParticle");
        list.categorys = new GameObject[Def.CATEGORY_NUM];
        for (int i = 0; i < Def.CATEGORY_NUM; i++)
        {
            // Button i sits at x 0.2 + 0.5i (i = 5 at 2.7), is a child of the strip so it moves
            // with it, and sends setCategory to itself.
            GameObject button = Button("category" + i, new Vector3(0.2f + i * 0.5f, 0.45f, -0.5f), null, "setCategory", category,
                Def.CATEGORY_SPRITE_NAME[i]);
            CategoryButton cb = button.AddComponent<CategoryButton>();
            cb.categoryID = i;
            cb.particle = burst;
            list.categorys[i] = button;
        }

        GameObject start = Box("startCategory", new Vector3(1.5f, 1f, -1f), 0.4f, "fruit");
        StartCategory startCategory = start.AddComponent<StartCategory>();
        // One sprite collection per category name, all added to the start object, so StartCategory
        // holds them in category order.
        startCategory.categoryData = Def.CATEGORY_SPRITE_NAME.Select(n => Collection(start, n)).ToArray();
        start.AddComponent<tk2dSprite>();
        startCategory.particle = Make("startParticle", start.transform.position, start);
        // This finds the putty character made in the loop above, so it must stay after that loop.
        startCategory.putty = GameObject.Find("putty");
        // SpriteForward01 has no collider or sprite; its TouchNext only names sceneslice as the
        // target scene.
        Make("SpriteForward01", Vector3.zero).AddComponent<TouchNext>().target = "sceneslice";

        // Sharing, language and store buttons.
        GameObject popup = Make("popup", new Vector3(50f, -3.5f, -0.1f));
        // The popup is placed at x 50, far from everything else in the scene; its sprite and text
        // are children at the same point.
        PopupController share = popup.AddComponent<PopupController>();
        share.popup = Sprite(Box("popupSprite", popup.transform.position, 0.1f, "Untagged", popup), "popup");
        share.msg = Make("popupMsg", popup.transform.position, popup).AddComponent<tk2dTextMesh>();

        GameObject buttons = Make("buttons", Vector3.zero);
        ButtonController bc = buttons.AddComponent<ButtonController>();
        bc.othoCam = Camera.main;
        // The language buttons send to the buttons object that holds the ButtonController, while
        // the Facebook and Twitter buttons send to popup, where the PopupController is.
        bc.buttonKorea = Button("buttonKorea", new Vector3(2.2f, 2.0f, -1f), buttons, "setLanguageKorea");
        bc.buttonEnglish = Button("buttonEnglish", new Vector3(2.5f, 2.0f, -1f), buttons, "setLanguageEnglish");
        bc.buttonChina = Button("buttonChina", new Vector3(2.8f, 2.0f, -1f), buttons, "setLanguageChina");
        bc.buttonFacebook = Button("buttonFacebook", new Vector3(0.2f, 2.0f, -1f), popup, "sendFacebook");
        bc.buttonTwitter = Button("buttonTwitter", new Vector3(0.5f, 2.0f, -1f), popup, "sendTwitter");
        bc.removeAdButton = Button("removeAdButton", new Vector3(1.5f, 2.0f, -1f), null, "none", null,
            "removead_kr", "removead_down_kr", "removead_us", "removead_down_us", "removead_ch", "removead_down_ch");
        bc.restoreButton = Button("restoreButton", new Vector3(1.8f, 2.0f, -1f), null, "none");
        bc.startButton = Make("startButton", Vector3.zero);
        GameObject exit = Make("exit", Vector3.zero);
        ExitControl exitControl = exit.AddComponent<ExitControl>();
        // The same exit button is stored in both ButtonController and ExitControl, and it sends
        // ExitApplication to the exit object.
        bc.exitButton = exitControl.exitButton = Button("exitButton", Vector3.zero, exit, "ExitApplication");

        // ButtonBuy sends StartBuyProcess to itself, where its ButtonBuyController is.
        GameObject buy = Button("ButtonBuy", Vector3.zero, null, "StartBuyProcess");
        buy.AddComponent<ButtonBuyController>().othoCam = Camera.main;
        buy.GetComponent<tk2dButton>().targetObject = buy;
        Make("mainBuy", Vector3.zero).AddComponent<MainBuyController>().buy = Make("buy", Vector3.zero);
        GameObject market = Button("marketLink", new Vector3(0.8f, 2.0f, -1f), null, "gotoMarket");
        market.AddComponent<MarketLinkButton>().GOOGLE_PLAY_ID = "com.example.slice";
        GameObject toAlnotia = Button("alnotiaButton", new Vector3(1.1f, 2.0f, -1f), null, "gotoAlnotiaScene");
        toAlnotia.AddComponent<TouchGoAlnotia>();
    }

    // ---- sceneslice: the fruit slice game ----

    public static void Slice()
    {
        // Ui comes first here too; the game scripts' fields are then set on GameSlice, the popups,
        // the putty models and the prefabs that the manager copies.
        Ui();
        GameObject slice = Make("GameSlice", Vector3.zero);
        slice.AddComponent<SoundSliceManager>();
        GameSliceManager manager = slice.AddComponent<GameSliceManager>();

        Box("directArrow", Vector3.zero, 0.01f).AddComponent<ArrowController>();
        manager.popupStart = Make("popupStart", Vector3.zero).AddComponent<PopupStart>();
        GameObject clear = Make("popupClear", new Vector3(1.5f, 1f, -0.5f));
        manager.popupClear = clear.AddComponent<PopupClear>();
        // stop and retry are children of popupClear and send stopGame and retryGame to it.
        Button("stop", new Vector3(1.2f, 1f, -2f), clear, "stopGame", clear);
        Button("retry", new Vector3(1.8f, 1f, -2f), clear, "retryGame", clear);
        manager.scoreText = Make("score", new Vector3(0.2f, 2f, -1f)).AddComponent<tk2dTextMesh>();

        GameObject putty = Make("slicePutty", new Vector3(2.7f, 0.2f, 1f));
        SlicePuttyController sp = putty.AddComponent<SlicePuttyController>();
        // The three characters' models and the knife are children of slicePutty at its position;
        // the clip lists come from SlicePuttyController's own name arrays, with clips of 1 second
        // each and the knife's single clip of 0.3.
        sp.putty = Animated("putty", putty, 1f, SlicePuttyController.aniPuttyNames);
        sp.alnotia = Animated("alnotia", putty, 1f, SlicePuttyController.aniAlnotiaNames);
        sp.ts = Animated("ts", putty, 1f, SlicePuttyController.aniTSNames);
        sp.knife = Animated("knife", putty, 0.3f, "knife@slice");
        manager.slicePutty = sp;

        GameObject score = Engine.Prefab("scoreEffect");
        score.AddComponent<ScoreEffect>();
        Sprite(score, Enumerable.Range(0, 21).Select(i => "score_" + i).ToArray());

        GameObject fruit = Engine.Prefab("fruit");
        fruit.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
        fruit.tag = "fruit";
        Fruit f = fruit.AddComponent<Fruit>();
        f.scoreEffect = score;
        // For every category this builds a collection with three names per word: the normal one,
        // the right half and the left half. A list of 18 words therefore gives 54 names, in the
        // order kiwi, kiwi_r, kiwi_l, orange, and so on.
        f.categoryData = Enumerable.Range(0, Def.CATEGORY_NUM).Select(c => Collection(fruit,
            Enumerable.Range(0, Names.getNameNum(c)).SelectMany(id => new[] { Fruit.NORMAL, Fruit.RIGHT, Fruit.LEFT }
                .Select(type => Names.getName(c, id, type))).ToArray())).ToArray();
        fruit.AddComponent<tk2dSprite>();
        manager.fruitPrefab = fruit;

        GameObject bomb = Engine.Prefab("bomb");
        bomb.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
        bomb.tag = "bomb";
        bomb.AddComponent<Bomb>();
        Sprite(bomb, "bomb");
        manager.bombPrefab = bomb;
        manager.particle = Engine.Prefab("sliceParticle");
        manager.bombParticle = Engine.Prefab("bombParticle");

        // The order must match CharacterController.PIPI and PUTTY, because index i picks the
        // controller below and the manager's pool.
        string[] chars = { "pipi", "putty", "el" };
        manager.characterPrefabs = new GameObject[chars.Length];
        for (int i = 0; i < chars.Length; i++)
        {
            string n = chars[i];
            GameObject ch = Engine.Prefab(n);
            ch.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
            ch.tag = "friends";
            // Index PIPI gets a PipiController, PUTTY a PuttyController, and any other index an
            // ElController.
            CharacterController controller = i == CharacterController.PIPI ? ch.AddComponent<PipiController>()
                : i == CharacterController.PUTTY ? (CharacterController)ch.AddComponent<PuttyController>() : ch.AddComponent<ElController>();
            // Both n@jump and n@Jump are added as separate clips.
            GameObject model = Animated(n + "_model", ch, 0.5f, n + "@idle", n + "@jump", n + "@Jump", n + "@run",
                n + "@tripping_back", n + "@tripping_front", n + "@walking");
            GameObject burst = Engine.Prefab(n + "Particle");
            // The three controllers are wired by field name through reflection. A public field
            // called chObj, scoreEffect or particle gets the model, the score prefab or the
            // particle prefab, and a controller that lacks one of these fields is left without it.
            foreach (System.Reflection.FieldInfo field in controller.GetType().GetFields())
            {
                if (field.Name == "chObj") field.SetValue(controller, model);
                if (field.Name == "scoreEffect") field.SetValue(controller, score);
                if (field.Name == "particle") field.SetValue(controller, burst);
            }
            manager.characterPrefabs[i] = ch;
        }
    }

    // ---- selectpilo: the character's looks ----

    public static void SelectPilo()
    {
        Ui();
        // The back button gets a TouchBack and sends gotoPrevScene to itself.
        Button("back", new Vector3(0f, 0f, -1f), null, "gotoPrevScene").AddComponent<TouchBack>();

        GameObject alnotia = Box("alnotia", new Vector3(1f, 1f, 0f), 0.5f);
        // This one body material is shared: the color button and the map button both hold the same
        // Material.
        Material body = alnotia.renderer.material;
        Box("PSY_sunglass", new Vector3(1f, 1.2f, -0.1f), 0.1f, "Untagged", alnotia).renderer.enabled = false;

        GameObject color = Button("colorButton", new Vector3(0.2f, 1.8f, -1f), null, "changeAlnotiaMap", null, Def.ALNOTIA_MAP_LIST);
        color.AddComponent<TouchChangeAlnotia>().bodyMat = body;
        GameObject map = Button("mapButton", new Vector3(0.5f, 1.8f, -1f), null, "changeMaterial");
        changeMat change = map.AddComponent<changeMat>();
        change.bodyMat = body;
        // Index 3 means Def.ALNOTIA_MAP_LIST needs at least four names.
        change.mapName = Def.ALNOTIA_MAP_LIST[3];
        Button("sunglassButton", new Vector3(0.8f, 1.8f, -1f), null, "setAlnotiaSunglass").AddComponent<AlnotiaSunglassButton>();

        Make("select", Vector3.zero).AddComponent<touchSelectControll>();
        // Both TS objects hold the same two materials.
        Material tommy = new Material(), sunny = new Material();
        foreach (string name in new[] { "TS_t", "TS_s" })
        {
            GameObject ts = Make(name, new Vector3(name == "TS_t" ? 2f : 2.6f, 1f, 0f));
            MainChSelect select = ts.AddComponent<MainChSelect>();
            select.matTommy = tommy;
            select.matSunny = sunny;
            // Each TS object gets Tommy_Skin and Sunny_Skin children, each with a 0.4 _body box at
            // the same point.
            foreach (string skin in new[] { "Tommy_Skin", "Sunny_Skin" })
                Box(skin + "_body", ts.transform.position, 0.4f, "Untagged", Make(skin, ts.transform.position, ts));
        }
        string[] maps = { Def.TOMMY_MAP_1, Def.TOMMY_MAP_2, Def.TOMMY_MAP_3, Def.SUNNY_MAP_1, Def.SUNNY_MAP_2, Def.SUNNY_MAP_3 };
        for (int i = 0; i < maps.Length; i++)
        {
            // Map button i sits at x 1.5 + 0.25i, from 1.5 to 2.75, and is named tsMap plus the
            // map name.
            GameObject button = Button("tsMap" + maps[i], new Vector3(1.5f + i * 0.25f, 0.2f, -1f), null, "setTSMapChange");
            TSMapChangeButton change2 = button.AddComponent<TSMapChangeButton>();
            // The first three maps are Tommy's and get gender 1; the last three are Sunny's and
            // get 2.
            change2.gender = i < 3 ? 1 : 2;
            change2.tsname = maps[i];
        }
    }
}
