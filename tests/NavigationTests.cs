/*
 * Checks how rows of GameData.sceneList set up each scene's UI, and how the player moves between
 * scenes: forward and back buttons, Escape, the previous-scene record for the character scene, the
 * page menu, the message popup and the store and exit buttons. Helpers open a scene with chosen
 * saved settings, read the TouchNext targets and audio clips, and build a small page menu with a
 * popup and a buy button. The table test swaps in its own sceneList and restores it, along with
 * Screen.height, in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Scene setup from GameData.sceneList, moving between scenes, the page menu, the message popup and the store buttons.
public class NavigationTests
{
    static TouchNext Nav(string name) { return Play.Find(name).GetComponent<TouchNext>(); }

    /// <summary>
    /// Gives the name of the clip set on the object's AudioSource, not of one that was played. It
    /// throws if there is no source or no clip.
    /// </summary>
    static string Clip(string player) { return Play.Find(player).audio.clip.name; }

    /// <summary>
    /// Holding Escape for one step and releasing it on the next makes each call a single key press.
    /// </summary>
    static void Escape()
    {
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step();
        Input.SetKey(KeyCode.Escape, false);
        Engine.Step();
    }

    // A scene of the test table, with the saved language (none when negative) and gender.
    static void Open(string scene, int language = -1, int gender = 0)
    {
        // Settings are written after Play.Fresh and before the load, so the scene's start code
        // reads them. Gender is always written, so a call without it sets 0.
        Play.Fresh();
        if (language >= 0) PlayerPrefs.SetInt("lenguage", language);
        PlayerPrefs.SetInt("gender", gender);
        // Registering the scene with the shared UI before loading means any row name can be
        // opened.
        Engine.RegisterScene(scene, () => Scenes.Ui());
        Engine.LoadScene(scene);
        Engine.Step();
    }

    // Forward target and its column, back target and its column.
    static string[] Targets()
    {
        return new[] { Nav("SpriteForward").target, Nav("SpriteForward").targetTouchNext, Nav("SpriteBackward").target, Nav("SpriteBackward").targetTouchNext };
    }

    // A page menu of two page buttons, each with a lock mark, a buy button and a message popup; gives the buy button.
    static GameObject Menu()
    {
        Scenes.Ui();
        GameObject list = Scenes.Make("Pages", Vector3.zero);
        PagesRefresh refresh = list.AddComponent<PagesRefresh>();
        refresh.pages = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Page i sits at x 0.5 + i. Each lock is a child with its own renderer, so the page
            // code can show or hide it.
            GameObject page = Scenes.Box("page" + i, new Vector3(0.5f + i, 1f, 0f), 0.4f, "Untagged", list);
            page.AddComponent<Pages>().number = i;
            page.AddComponent<TouchNext>();
            Scenes.Make("lock" + i, page.transform.position, page).AddComponent<Renderer>();
            refresh.pages[i] = page;
        }
        // The popup starts at y -3.5, the height the tests expect once it hides again, and far to
        // the side at x 50.
        GameObject popup = Scenes.Make("msgPopup", new Vector3(50f, -3.5f, -0.9f));
        MsgPopup msg = popup.AddComponent<MsgPopup>();
        msg.popup = Scenes.Sprite(Scenes.Box("msgSprite", popup.transform.position, 0.1f, "Untagged", popup), "popup");
        msg.msg = Scenes.Make("msgText", popup.transform.position, popup).AddComponent<tk2dTextMesh>();
        GameObject buy = Scenes.Make("ButtonBuy", Vector3.zero);
        buy.AddComponent<ButtonBuyController>().othoCam = Camera.main;
        return buy;
    }

    [Fact]
    public void Job01_SceneSetupAndNavigation()
    {
        // The sceneslice row points to main in both directions, so all four targets are main and
        // the back button is active. Its background music starts once, and calling setBgSprite
        // again shows the background without playing the music a second time.
        Play.Scene("sceneslice");
        UIControl control = Play.Find("_UI").GetComponent<UIControl>();
        Assert.Equal(new[] { "main", "main", "sceneslice" }, new[] { control.foward, control.back, control.currentName });
        Assert.Equal(new[] { "main", "main", "main", "main" }, Targets());
        Assert.True(Play.Find("SpriteBackward").collider.enabled);
        AudioSource music = Play.Find("bgSoundPlay").audio;
        Assert.True(music.isPlaying);
        Assert.Equal("b_open", music.clip.name);
        control.spriteBg.renderer.enabled = false;
        Play.Find("_UI").GetComponent<GameData>().setBgSprite();
        Assert.True(control.spriteBg.renderer.enabled);
        Assert.Single(music.played);

        // Escape goes back to main, which hides the background and points forward at sceneslice.
        // Escape on main quits instead, yet the forward button still loads sceneslice.
        Escape();
        Assert.Equal("main", Application.loadedLevelName);
        Assert.False(Play.Find("_UI").GetComponent<UIControl>().spriteBg.renderer.enabled);
        Assert.Equal("sceneslice", Nav("SpriteForward").target);
        Escape();
        Assert.True(Application.quitCalled);
        Engine.Tap(Play.Find("SpriteForward"));
        Assert.Equal("sceneslice", Application.loadedLevelName);
    }

    [Fact]
    public void Job02_PreviousSceneAndCharacterScene()
    {
        Play.Scene("main");
        // Entering the character scene records the scene it came from. Back returns there and
        // clears the record to SCENE_NONE.
        Engine.Tap(Play.Find("alnotiaButton"));
        Assert.Equal(GameData.SCENE_ALNOTIA, Application.loadedLevelName);
        Assert.Equal("main", GameData.getPrevScene());
        Engine.Step();
        Engine.Tap(Play.Find("back"));
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal(GameData.SCENE_NONE, GameData.getPrevScene());

        // From another scene: back returns there once, and then to main.
        Engine.LoadScene("sceneslice");
        // gotoAlnotiaScene called from sceneslice records sceneslice, so back returns to
        // sceneslice. Loading the character scene directly after the record was cleared sends back
        // to main.
        new GameObject("toAlnotia").AddComponent<TouchGoAlnotia>().gotoAlnotiaScene();
        Engine.Step(2);
        Engine.Tap(Play.Find("back"));
        Assert.Equal("sceneslice", Application.loadedLevelName);
        Engine.LoadScene(GameData.SCENE_ALNOTIA);
        Engine.Step();
        Engine.Tap(Play.Find("back"));
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void Job03_PageMenu()
    {
        Play.Page("pagemenu", () => Menu());
        Renderer lock0 = Play.Find("lock0").renderer, lock1 = Play.Find("lock1").renderer;
        // Both locks start hidden, and refreshPages hides them again after they are forced on.
        Assert.False(lock0.enabled || lock1.enabled);
        lock0.enabled = lock1.enabled = true;
        Play.Find("Pages").GetComponent<PagesRefresh>().refreshPages();
        Assert.False(lock0.enabled || lock1.enabled);

        // A button past the page list starts like the others and loads nothing.
        GameObject over = Scenes.Box("page4", new Vector3(2.5f, 1f, 0f), 0.4f);
        over.AddComponent<Pages>().number = 4;
        over.AddComponent<TouchNext>();
        Renderer lock4 = Scenes.Make("lock4", over.transform.position, over).AddComponent<Renderer>();
        // One Step runs the new button's start code, which hides its lock, before the tap logs
        // pageOver.
        Engine.Step();
        Assert.False(lock4.enabled);
        Engine.Tap(over);
        Assert.True(Play.Logged("pageOver"));

        GameObject page = Play.Find("page0");
        // A page tap starts an iTween and loads sceneslice only after 0.2 s; until then the level
        // stays pagemenu.
        Engine.Tap(page);
        Assert.NotNull(page.GetComponent<iTween>());
        Assert.Equal("pagemenu", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("sceneslice", Application.loadedLevelName);
    }

    [Fact]
    public void Job11_MessagePopup()
    {
        GameObject buy = null;
        Play.Page("menu", () => { buy = Menu(); });
        MsgPopup popup = Play.Find("msgPopup").GetComponent<MsgPopup>();
        Assert.False(popup.popup.renderer.enabled);
        buy.SetActiveRecursively(true);
        Play.Find("lock0").renderer.enabled = true;

        // startPopupSuccess hides the buy button and the first lock, commits the message and shows
        // the popup. tk2dTextMesh sets shownText only in Commit, so shownText proves the message
        // was committed.
        popup.startPopupSuccess("bought");
        Assert.False(buy.active);
        Assert.False(Play.Find("lock0").renderer.enabled);
        Assert.Equal("bought", popup.msg.shownText);
        Assert.True(popup.popup.renderer.enabled);
        // A popup asked for while one is showing is ignored: the committed text stays bought.
        popup.startPopup("second");
        Assert.Equal("bought", popup.msg.shownText);
        bool shown = false;
        for (int i = 0; i < 20; i++)
        {
            Engine.Step();
            if (shown) Assert.InRange(popup.transform.position.y, -2.43f, -2.37f); // shakes about the shown height
            shown |= popup.transform.position.y == -2.4f;
        }
        Assert.True(shown);
        // The popup hides within 2.7 s and returns to -3.5.
        Engine.Run(2.7f);
        Assert.False(popup.popup.renderer.enabled);
        Assert.Equal(-3.5f, popup.transform.position.y, 3);
    }

    [Fact]
    public void Job12_StoreAndExitButtons()
    {
        Play.Fresh();
        Engine.LoadScene("main");
        GameObject buy = Play.Find("ButtonBuy"), mainBuy = Play.Find("buy");
        Engine.Step();
        // After one Step the buy button sits at 95% of screen width and 8% of screen height,
        // checked to one decimal.
        Vector3 p = Engine.ScreenPoint(buy);
        Assert.Equal(Screen.width * 0.95f, p.x, 1);
        Assert.Equal(Screen.height * 0.08f, p.y, 1);
        Assert.False(buy.active);
        Assert.False(mainBuy.active);
        Engine.Log.Clear();
        // On main, StartBuyProcess only checks the purchase page, sceneslice. It starts no
        // purchase, and the state stays PURCHASE_NO.
        buy.GetComponent<ButtonBuyController>().StartBuyProcess();
        Assert.True(Play.Logged("checkPurchasePage():pageName:sceneslice"));
        Assert.False(Play.Logged("startPurchaseProcess"));
        Assert.Equal(GameData.PURCHASE_NO, Play.Find("_UI").GetComponent<GameData>().getPurchaseState());

        Engine.Tap(Play.Find("marketLink"));
        Assert.Equal("market://details?id=com.example.slice", Application.lastURL);
        GameObject empty = Scenes.Button("emptyLink", new Vector3(0.8f, 1.75f, -1f), null, "gotoMarket");
        // An empty GOOGLE_PLAY_ID disables the button after a Step. Clearing lastURL first shows
        // that the tap opens nothing.
        empty.AddComponent<MarketLinkButton>().GOOGLE_PLAY_ID = "";
        Engine.Step();
        Assert.False(empty.GetComponent<tk2dButton>().enabled);
        Application.lastURL = null;
        Engine.Tap(empty);
        Assert.Null(Application.lastURL);

        // Exit quits only once the platform is Android.
        Engine.Tap(Play.Find("exitButton"));
        Assert.False(Application.quitCalled);
        Application.platform = RuntimePlatform.Android;
        Engine.Tap(Play.Find("exitButton"));
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void GameDataRowAndColumnChoice()
    {
        string[,] saved = GameData.sceneList;
        const string D = "sound_dialog/dmain_ts_", M = "sound/main/";
        // The columns as these rows use them: 0 name, 1 back, 2 forward, 4 background, 5 effect
        // sound, 6 dialog clip, 7 Sunny's dialog clip, 8 shutter, 10 time, and 11 to 14 dialog
        // clips for the other languages.
        GameData.sceneList = new string[,] {
            { "r0", "", "f0", "", "", "", D + "kr", M + "puttyjump", "0", "", "", D + "us", "", D + "ch", M + "puttydance" },
            { "r1", "b1", "f1", "", "bg", "", "", "", "0", "", "0.5", "", "", "", "" },
            { "r2", "b2", "f2", "", "", M + "puttyjump", "", "", "1", "", "", "", "", "", "" }
        };
        try
        {
            // The first row's back is itself; the last row wraps forward to the first row's name and forward column.
            Open("r0");
            Assert.Equal(new[] { "r1", "f0", "r0", "" }, Targets());
            // On the first row the back button's collider is turned off.
            Assert.False(Play.Find("SpriteBackward").collider.enabled);
            Open("r2");
            Assert.Equal(new[] { "r0", "f0", "r1", "b2" }, Targets());
            // The effect clip is named after the last part of its path: sound/main/puttyjump gives
            // puttyjump. A 720-pixel screen gets no shutter.
            Assert.Equal("puttyjump", Clip("FxSound"));
            Assert.Null(Play.Find("Shutter(Clone)"));

            // A 768-pixel-high screen is an iPhone: shutter column "1" makes one shutter.
            Screen.height = 768;
            Open("r2");
            Play.Find("_UI").GetComponent<GameData>().setBgSprite();
            Assert.NotNull(Play.Find("Shutter(Clone)"));
            Assert.Equal(1, Engine.Log.Count(l => l == "768"));
            Screen.height = 720;

            // Language 1 and 2 shift the voice columns by 5 and 7; gender 2 takes Sunny's column unless it is empty.
            Open("r0");
            Assert.Equal("dmain_ts_kr", Clip("DialogSound"));
            Open("r0", -1, 2);
            Assert.Equal("puttyjump", Clip("DialogSound"));
            // Language 1 with gender 2 reads column 7 + 5 = 12. That column is empty, so it falls
            // back to column 6 + 5 = 11, which gives dmain_ts_us. Language 2 reads columns 13 and
            // 14 in the same way.
            Open("r0", 1, 2);
            Assert.Equal("dmain_ts_us", Clip("DialogSound"));
            Open("r0", 2, 0);
            Assert.Equal("dmain_ts_ch", Clip("DialogSound"));
            Open("r0", 2, 2);
            Assert.Equal("puttydance", Clip("DialogSound"));

            // TIME loads the forward target once after its seconds (r2 is not registered, so each try would log).
            Open("r1");
            // r1's time column is 0.5. No load is tried at 0.44 s, one load of r2 is tried by 0.54
            // s, and there is still only one after 1.04 s.
            Engine.Run(0.44f);
            Assert.False(Play.Logged("couldn't be loaded"));
            Engine.Run(0.1f);
            Assert.True(Play.Logged("Level 'r2' couldn't be loaded"));
            Engine.Run(0.5f);
            Assert.Equal(1, Engine.Log.Count(l => l.Contains("Level 'r2' couldn't be loaded")));
        }
        finally
        {
            // Restores the real table and the screen height even when an assertion fails.
            GameData.sceneList = saved;
            Screen.height = 720;
        }
    }

    [Fact]
    public void DefDefaults()
    {
        // With fresh settings the category is fruit, the language is Korean and the best score is
        // 0. A language set with setLanguage is read back by getLanguage.
        Play.Fresh();
        Assert.Equal(Def.CATEGORY_FRUIT, Def.getCategory());
        Assert.Equal(Def.LANG_KOREA, Def.getLanguage());
        Assert.Equal(0, Def.getBestScore());
        Def.setLanguage(Def.LANG_CHINA);
        Assert.Equal(Def.LANG_CHINA, Def.getLanguage());
    }
}
