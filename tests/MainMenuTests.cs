/*
 * Drives the main menu, pancake and character-look scenes through taps, held-mouse drags and timed
 * frame runs, then checks the results in PlayerPrefs, sprite names, textures, animations and audio
 * records. Most tests load a prepared scene with Play.Scene. Job07 builds its own with Play.Page,
 * so the pancake's camera, character and textures are fixed. The helpers read state back: which
 * sprite of a collection is shown, which texture a material holds, and whether a skin's body is
 * active. Job10 resets the static sign-in flags in a finally block so that later tests start
 * signed out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu ("main"), its pancake, and the character's looks ("selectpilo").
public class MainMenuTests
{
    /// <summary>
    /// Indexes the collection's spriteNames by the current spriteId, so it gives the name on show.
    /// GetSpriteIdByName maps an unknown name to id 0, so a missing name reads back as the first
    /// name in the collection.
    /// </summary>
    static string SpriteName(GameObject go)
    {
        tk2dSprite s = go.GetComponent<tk2dSprite>();
        return s.Collection.spriteNames[s.spriteId];
    }

    /// <summary>
    /// Null when the material has no main texture, so comparing names never throws on a bare
    /// material.
    /// </summary>
    static string Texture(Material m) { return m.mainTexture == null ? null : m.mainTexture.name; }

    /// <summary>
    /// Goes from the character to the skin child, then to its skin + "_body" child, and reports
    /// that object's active flag. A missing child makes Find return null, and the call throws.
    /// </summary>
    static bool Shown(string ch, string skin) { return Play.Find(ch).transform.Find(skin).Find(skin + "_body").gameObject.active; }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Each voice gets its own AudioSource, so what each one played can be checked separately; the
    /// clip may be null.
    /// </summary>
    static GameObject Voice(string name, AudioClip clip)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<AudioSource>().clip = clip;
        return go;
    }

    /// <summary>
    /// Picking category 2 must save Def.CATEGORY_COLOR, switch the start badge to the blue sprite
    /// and spawn one particle that is gone within 1.1 s. Tapping the category already chosen spawns
    /// none.
    /// </summary>
    [Fact]
    public void Job04_CategoryChoiceAndStart()
    {
        Play.Scene("main");
        GameObject badge = Play.Find("startCategory"), list = Play.Find("category");
        Engine.Tap(Play.Find("category2"));
        Assert.Equal(Def.CATEGORY_COLOR, PlayerPrefs.GetInt("category"));
        Assert.Equal("blue", SpriteName(badge));
        Assert.NotNull(Play.Find("categoryParticle(Clone)"));
        Engine.Run(1.1f);
        Assert.Null(Play.Find("categoryParticle(Clone)"));
        Engine.Tap(Play.Find("category2"));
        Assert.Null(Play.Find("categoryParticle(Clone)"));

        // Drag the strip by an empty spot 2 units to the left, past its left limit (-1.5).
        float x = list.transform.position.x;
        // Both points lie at the strip's own height, 2 world units apart. They are turned into
        // screen points so the mouse input matches the world drag.
        Vector3 from = Camera.main.WorldToScreenPoint(new Vector3(2.8f, list.transform.position.y, 0f));
        Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(0.8f, list.transform.position.y, 0f));
        Input.SetMouse(from, true);
        Engine.Step();
        Input.SetMouse(to, true);
        // While the button is held, the strip follows the pointer one for one: going from 2.8 to
        // 0.8 moves it exactly 2 units, checked to three decimals.
        Engine.Step(2);
        Assert.Equal(x - 2f, list.transform.position.x, 3);
        Input.SetMouse(to, false);
        // On release the strip springs back; within one second it rests at the limit rather than
        // where it was dropped.
        Engine.Run(1f);
        Assert.Equal(-1.5f, list.transform.position.x, 3);

        // Registering an empty sceneslice lets the delayed load succeed, so the level name shows
        // the switch.
        Engine.RegisterScene("sceneslice", () => { });
        Engine.Tap(badge);
        // The tap tilts the badge and fades the strip at once. 0.25 s later the badge sits at y
        // 1.4 but the level is still main; sceneslice loads only after a further 1.1 s.
        Assert.NotEqual(0f, badge.transform.eulerAngles.z);
        Assert.True(list.GetComponent<tk2dSprite>().color.a < 1f);
        Engine.Run(0.25f);
        Assert.Equal(1.4f, badge.transform.position.y, 3);
        Assert.Equal("main", Application.loadedLevelName);
        Engine.Run(1.1f);
        Assert.Equal("sceneslice", Application.loadedLevelName);
    }

    /// <summary>
    /// The first voice is the default Korean clip. The check accepts any of the four reaction
    /// animations, whatever the seed picks.
    /// </summary>
    [Fact]
    public void Job06_MainMenuCharacters()
    {
        Play.Scene("main");
        Random.seed = 1;
        Animation ts = Play.Find("ts_model").animation, pipi = Play.Find("pipi_model").animation;
        AudioSource sound = Play.Find("game").audio;
        Engine.Tap(Play.Find("ts"));
        Assert.Equal("dmain_ts_kr", sound.played[0].name);
        string played = ts.playing;
        Assert.Contains(played, new[] { "ts@dance", "ts@success", "ts@jump", "ts@tripping_front" });
        Engine.Run(1f);
        // A reaction lasts under a second and then returns to idle.
        Assert.Equal("ts@idle", ts.playing);

        Engine.Tap(Play.Find("pipi"));
        Assert.Equal("pipi@dance", pipi.playing);
        // playSuccessAni switches ts and putty to their success animations but leaves pipi in the
        // dance that its tap started.
        Play.Find("game").GetComponent<MainSceneManager>().playSuccessAni();
        Assert.Equal("ts@success", ts.playing);
        Assert.Equal("putty@success", Play.Find("putty_model").animation.playing);
        Assert.Equal("pipi@dance", pipi.playing);
    }

    /// <summary>
    /// Builds the pancake page by hand. It has an orthographic camera of size 1.2 centred at x 1.5,
    /// a ts character with idle and success clips, and a pancake resting at y 1.2. The pancake's
    /// cake model flips with turn_back and turn_front and takes its texture from three maps.
    /// </summary>
    [Fact]
    public void Job07_PancakeFlip()
    {
        Texture2D[] maps = { new Texture2D(1, 1) { name = "raw" }, new Texture2D(1, 1) { name = "cooked" }, new Texture2D(1, 1) { name = "done" } };
        Play.Page("pancake", () =>
        {
            GameObject cam = Scenes.Make("othoCamera", new Vector3(1.5f, 1f, -10f));
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>().orthographicSize = 1.2f;
            GameObject game = Scenes.Make("game", Vector3.zero);
            game.AddComponent<SoundMainManager>();
            GameObject ts = Scenes.Box("ts", new Vector3(0.3f, 1.6f, 0f), 0.3f);
            MainChController ch = ts.AddComponent<MainChController>();
            ch.aniIdleName = "idle";
            ch.aniSuccessName = "success";
            ch.chObj = Scenes.Animated("ts_model", ts, 1f, "idle", "success");
            game.AddComponent<MainSceneManager>().ch = new[] { ts };
            GameObject pancake = Scenes.Box("pancake", new Vector3(1.5f, 1.2f, 0f), 0.4f, "pancake");
            CakeMainController cake = pancake.AddComponent<CakeMainController>();
            cake.cake = Scenes.Animated("cake", pancake, 0.3f, "turn_back", "turn_front");
            // The cake model needs a renderer so that its material, and the texture the controller
            // puts on it, can be read back.
            cake.cake.AddComponent<Renderer>();
            cake.mapCake = maps;
        });
        GameObject pan = Play.Find("pancake");
        Material cakeMat = Play.Find("cake").renderer.material;
        Animation flip = Play.Find("cake").animation;
        // At start the pancake shows the second map, not the first.
        Assert.Same(maps[1], cakeMat.mainTexture);

        // The first tap plays the touch sound, flips the cake onto its back and makes ts cheer.
        // The pancake jumps above y 1.5 within 0.25 s and is back at its rest height of 1.2 by
        // 0.55 s.
        Engine.Tap(pan);
        Assert.Contains(Play.Find("game").audio.played, c => c.name == "main_touch_effect");
        Assert.Equal("turn_back", flip.playing);
        Assert.Equal("success", Play.Find("ts_model").animation.playing);
        Engine.Run(0.25f);
        Assert.True(pan.transform.position.y > 1.5f);
        Engine.Run(0.3f);
        Assert.Equal(1.2f, pan.transform.position.y, 3);
        // A second tap flips it to the front, so taps alternate between turn_back and turn_front.
        Engine.Tap(pan);
        Assert.Equal("turn_front", flip.playing);
        Engine.Run(0.6f);

        CakeMainController controller = pan.GetComponent<CakeMainController>();
        // Forcing FALL drops the pancake 0.6 units, from 1.2 to 0.6, within 0.85 s and logs the
        // end of the fall-shake tween. It also leaves the state at COOK_LEVEL1, which is read
        // through reflection because the field is not public.
        controller.setState(CakeMainController.FALL);
        Engine.Run(0.85f);
        Assert.Equal(0.6f, pan.transform.position.y, 3);
        Assert.True(Play.Logged("itweenComplete::" + CakeMainController.ANI_FALL_SHAKE));
        Assert.Equal(CakeMainController.COOK_LEVEL1, typeof(CakeMainController)
            .GetField("state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller));
    }

    [Fact]
    public void Job08_CharacterLooks()
    {
        Play.Scene("selectpilo");
        Material body = Play.Find("alnotia").renderer.material;
        GameObject color = Play.Find("colorButton");
        // Each colour tap advances the body map one step. Two taps reach body02, which is also
        // saved and shown on the button, and the map button advances a third step to body03.
        Engine.Tap(color);
        Engine.Tap(color);
        Assert.Equal("body02", Texture(body));
        Assert.Equal("body02", PlayerPrefs.GetString(Def.ALNOTIA_MAP));
        Assert.Equal("body02", SpriteName(color));
        Engine.Tap(Play.Find("mapButton"));
        Assert.Equal("body03", Texture(body));

        GameObject glasses = Play.Find("PSY_sunglass");
        // The sunglass button toggles: the first tap saves 1 and shows the glasses, the second
        // saves 0 and hides them.
        Engine.Tap(Play.Find("sunglassButton"));
        Assert.Equal(1, PlayerPrefs.GetInt(Def.ALNOTIA_SUNGLASS));
        Assert.True(glasses.renderer.enabled);
        Engine.Tap(Play.Find("sunglassButton"));
        Assert.Equal(0, PlayerPrefs.GetInt(Def.ALNOTIA_SUNGLASS));
        Assert.False(glasses.renderer.enabled);

        // Choosing a Sunny map saves it, sets gender 2 and shows the Sunny skin with that texture.
        // A Tommy map sets gender 1 and shows the Tommy skin.
        Engine.Tap(Play.Find("tsMap" + Def.SUNNY_MAP_3));
        Assert.Equal(Def.SUNNY_MAP_3, PlayerPrefs.GetString(Def.SUNNY_MAP));
        Assert.Equal(2, PlayerPrefs.GetInt("gender"));
        Assert.True(Shown("TS_s", "Sunny_Skin"));
        Assert.Equal(Def.SUNNY_MAP_3, Texture(Play.Find("TS_s").GetComponent<MainChSelect>().matSunny));
        Engine.Tap(Play.Find("tsMap" + Def.TOMMY_MAP_2));
        Assert.Equal(Def.TOMMY_MAP_2, PlayerPrefs.GetString(Def.TOMMY_MAP));
        Assert.Equal(1, PlayerPrefs.GetInt("gender"));
        Assert.True(Shown("TS_t", "Tommy_Skin"));
        Assert.Equal(Def.TOMMY_MAP_2, Texture(Play.Find("TS_t").GetComponent<MainChSelect>().matTommy));

        // After the reload the saved gender alone decides the skin: with gender 2, TS_t shows the
        // Sunny body and hides Tommy's. One Step runs the scene's start code before the check.
        PlayerPrefs.SetInt("gender", 2);
        Engine.LoadScene("selectpilo");
        Engine.Step();
        Assert.True(Shown("TS_t", "Sunny_Skin"));
        Assert.False(Shown("TS_t", "Tommy_Skin"));
    }

    [Fact]
    public void Job09_Language()
    {
        Play.Scene("main");
        // English sets the language to LANG_USA and changes the buttons. The remove-ad sprite and
        // its pressed sprite take their _us names, and exit and start move to new positions,
        // compared within 0.002 units by Near.
        Engine.Tap(Play.Find("buttonEnglish"));
        Assert.Equal(Def.LANG_USA, Def.getLanguage());
        ButtonController buttons = Play.Find("buttons").GetComponent<ButtonController>();
        Assert.Equal("removead_us", SpriteName(buttons.removeAdButton));
        Assert.Equal("removead_down_us", buttons.removeAdButton.GetComponent<tk2dButton>().buttonDownSprite);
        Assert.Equal(new Vector3(-0.335f, 0.112f, -5f), buttons.exitButton.transform.position, new Near());
        Assert.Equal(new Vector3(3.335f, 0.112f, -5f), buttons.startButton.transform.position, new Near());

        // languageSound with autoStart plays the clip indexed by the saved language on the first
        // Step, so English gives index 1. With English saved, PlayClipIs 0 plays the first
        // soundHello entry and leaves the Korean sound[0] silent.
        AudioClip[] clips = { Clip("kr"), Clip("us"), Clip("ch") };
        GameObject voice = Voice("voice", null);
        languageSound say = voice.AddComponent<languageSound>();
        say.sound = clips;
        say.autoStart = true;
        GameObject[] hello = { Voice("helloUs", clips[1]), Voice("helloCh", clips[2]) };
        PlayAudio player = Voice("player", null).AddComponent<PlayAudio>();
        player.sound = new[] { Voice("helloKr", clips[0]) };
        player.soundHello = hello;
        Engine.Step();
        Assert.Equal(new[] { clips[1] }, voice.audio.played);
        player.SendMessage("PlayClipIs", 0);
        Assert.Equal(new[] { clips[1] }, hello[0].audio.played);
        Assert.Empty(hello[1].audio.played);
        Assert.Empty(player.sound[0].audio.played);
    }

    /// <summary>
    /// Vectors count as equal when they are within 0.002 units. GetHashCode returns 0 for every
    /// vector, so near vectors never differ by hash and Equals alone decides.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.002f; }
        public int GetHashCode(Vector3 v) { return 0; }
    }

    [Fact]
    public void Job10_ShareToFacebookAndTwitter()
    {
        Play.Scene("main");
        PopupController popup = Play.Find("popup").GetComponent<PopupController>();
        GameObject facebook = Play.Find("buttonFacebook"), twitter = Play.Find("buttonTwitter");
        try
        {
            // While signed out, both buttons show the login request. The popup rises above -2.39
            // and settles around -2.4; 2.6 s later it is hidden again at -3.5. top starts at -9,
            // below any height the popup takes.
            Engine.Tap(facebook);
            Assert.Equal("로그인을 해주세요.", popup.msg.text);
            Assert.True(popup.popup.renderer.enabled);
            float top = -9f;
            bool shown = false;
            for (int i = 0; i < 20; i++)
            {
                Engine.Step();
                top = System.Math.Max(top, popup.transform.position.y);
                if (shown) Assert.InRange(popup.transform.position.y, -2.43f, -2.37f); // shakes about the shown height
                // shown turns true only at exactly -2.4; from the next step on, every height must
                // stay inside the shake band.
                shown |= popup.transform.position.y == -2.4f;
            }
            Assert.True(top > -2.39f);
            Assert.Equal(-2.4f, popup.transform.position.y, 1);
            Engine.Tap(twitter);
            Assert.Equal("로그인을 해주세요.", popup.msg.text);
            Engine.Run(2.6f);
            Assert.False(popup.popup.renderer.enabled);
            Assert.Equal(-3.5f, popup.transform.position.y, 3);

            // The next Twitter tap, still signed out, shows the failure message naming
            // loginDidFailEvent instead.
            Engine.Tap(twitter);
            Assert.Equal("다시 시도해주세요.\n loginDidFailEvent", popup.msg.text);
            Engine.Run(3f);
            // With the static signedIn flags set, each button reports a post, and the Twitter
            // share logs the image bytes it sends.
            FacebookAndroid.signedIn = true;
            Engine.Tap(facebook);
            Assert.Equal("페이스북에 올렸습니다.", popup.msg.text);
            Engine.Run(3f);
            TwitterAndroid.signedIn = true;
            Engine.Tap(twitter);
            Assert.Equal("트위터에 올렸습니다.", popup.msg.text);
            Assert.True(Play.Logged("image bytes: "));
        }
        finally
        {
            // These flags are static, so they are reset even when an assertion fails.
            FacebookAndroid.signedIn = false;
            TwitterAndroid.signedIn = false;
        }
    }

    [Fact]
    public void Rule_TouchChangeAlnotiaWraps()
    {
        Play.Scene("selectpilo");
        Material body = Play.Find("alnotia").renderer.material;
        // Past body09 the map wraps to plain body. A saved name outside the list, such as gold,
        // moves on to body01.
        PlayerPrefs.SetString(Def.ALNOTIA_MAP, "body09");
        Engine.Tap(Play.Find("colorButton"));
        Assert.Equal("body", Texture(body));
        Assert.Equal("body", PlayerPrefs.GetString(Def.ALNOTIA_MAP));
        PlayerPrefs.SetString(Def.ALNOTIA_MAP, "gold");
        Engine.Tap(Play.Find("colorButton"));
        Assert.Equal("body01", Texture(body));
    }
}
