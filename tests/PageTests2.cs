/*
 * Tests for five more storybook page jobs, each building its own objects in code and then playing
 * them. The Page helper loads the built scene as "page" and registers an empty "next" scene, so
 * tap-to-advance scripts can be checked through Application.loadedLevelName. The tests cover
 * camera dragging, a moving platform, tap and hint pages, tap-to-animate props and timed effects.
 * Each drives the page with mouse positions, touches, keys, taps and timed runs. Shown objects
 * carry a Renderer so their visibility can be checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Page jobs 18-22: each test builds the page's objects itself and plays it.
public class PageTests2
{
    static Camera Cam()
    {
        // The camera has the same setup as in PageTests1: centred at (1.5, 1) with an orthographic
        // size of 1.2. At this zoom, 30 pixels map to 0.1 world units in the drag checks.
        GameObject go = Scenes.Make("othoCamera", new Vector3(1.5f, 1f, -10f));
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.orthographicSize = 1.2f;
        return cam;
    }

    static GameObject Make(string name) { return Scenes.Make(name, Vector3.zero); }

    static AudioSource Sound(string name) { return Make(name).AddComponent<AudioSource>(); }

    /// <summary>
    /// The Renderer is added so that checks can read renderer.enabled on the object.
    /// </summary>
    static GameObject Shown(string name) { GameObject go = Make(name); go.AddComponent<Renderer>(); return go; }

    static void Page(System.Action build)
    {
        // The scene is loaded before "next" is registered, and every test that uses Page relies on
        // "next" being available for its tap-to-advance checks.
        Play.Page("page", build);
        Engine.RegisterScene("next", () => { });
    }

    /// <summary>
    /// Each call holds the mouse button down at a screen point and runs one frame. Successive calls
    /// form one continuous drag until the button is released.
    /// </summary>
    static void Drag(Vector3 to) { Input.SetMouse(to, true); Engine.Step(); }

    [Fact]
    public void Job18_TreePage()
    {
        GameObject cam = null, tree = null, next = null, pop = null;
        Page(() =>
        {
            Camera c = Cam();
            cam = c.gameObject;
            Sound("popSound");
            Sound("loadSound");
            next = Scenes.Box("tree2", new Vector3(1.5f, 1f, 0.5f), 0.5f);
            tree = Scenes.Box("tree1", new Vector3(1.5f, 1f, 0f), 0.5f);
            tree.AddComponent<LoadNext>().nextTree = next;
            pop = Scenes.Box("pop1", new Vector3(0.8f, 1.5f, -0.5f), 0.2f);
            CameraDrag26 drag = cam.AddComponent<CameraDrag26>();
            drag.cam = c;
            drag.pops = new[] { pop };
            drag.trees = new[] { next };
        });
        // At page start, the pop is hidden and the second tree is parked at x -3.5.
        Assert.False(pop.renderer.enabled);
        Assert.Equal(-3.5f, next.transform.position.x, 3);

        Vector3 p = new Vector3(100, 100, 0);
        Drag(p);
        // A 150-pixel drag is 0.5 units at this zoom, which lifts the camera from y 1 to 1.5.
        // Dragging further up leaves it at 1.5. Coming back 60 pixels lowers it by 0.2, to 1.3,
        // and the larger move down after that leaves it at 1.3.
        Drag(p + new Vector3(0, 150, 0));
        Assert.Equal(1.5f, cam.transform.position.y, 3);
        Drag(p + new Vector3(0, 750, 0));
        Assert.Equal(1.5f, cam.transform.position.y, 3);
        Drag(p + new Vector3(0, 690, 0));
        Assert.Equal(1.3f, cam.transform.position.y, 3);
        Drag(p + new Vector3(0, 240, 0));
        Assert.Equal(1.3f, cam.transform.position.y, 3);
        Input.SetMouse(p, false);
        Engine.Step();

        Engine.Tap(pop);
        Assert.True(pop.renderer.enabled);
        Assert.Single(Play.Find("popSound").audio.played);
        // Five taps leave the second tree where it is. The sixth tap destroys tree1, moves tree2
        // to x 1.5 and plays the load sound once.
        for (int i = 0; i < 5; i++) Engine.Tap(tree);
        Assert.Equal(-3.5f, next.transform.position.x, 3);
        Engine.Tap(tree);
        Assert.Null(Play.Find("tree1"));
        Assert.Equal(1.5f, next.transform.position.x, 3);
        Assert.Single(Play.Find("loadSound").audio.played);
    }

    [Fact]
    public void Job19_PlatformPage()
    {
        GameObject ground = null, ch = null, cam = null, end = null;
        Page(() =>
        {
            ground = Scenes.Make("Ground", new Vector3(0f, -3f, 0f));
            ground.transform.localScale = new Vector3(4f, 0.2f, 1f);
            ground.AddComponent<BoxCollider>();
            PlatformGame platform = ground.AddComponent<PlatformGame>();
            // The platform is 1 unit wide and its movement takes 2 s. The first check requires it
            // to sit between x 0.4 and 0.6 after one second.
            platform.width = 1f;
            platform.duration = 2f;
            ch = Scenes.Make("ch", new Vector3(0f, -2.64f, 0f));
            ch.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            ch.AddComponent<Rigidbody>();
            ch.AddComponent<CharController>();
            ch.AddComponent<ThirdPersonController>();
            ch.AddComponent<finish>();
            end = Scenes.Make("finish", new Vector3(0f, -0.8f, 0f));
            end.AddComponent<BoxCollider>().size = new Vector3(8f, 0.3f, 1f);
            end.collider.isTrigger = true;
            end.active = false;
            cam = Scenes.Make("camera", new Vector3(0f, 1f, -14f));
            cam.AddComponent<CameraController>().target = ch.transform;
        });
        Engine.RegisterScene("1101", () => { });
        Engine.Run(1f);
        // While standing on the platform, the character is parented to the ground and shares its x
        // to within two decimals.
        Assert.Equal(ground.transform, ch.transform.parent);
        Assert.InRange(ground.transform.position.x, 0.4f, 0.6f);
        Assert.Equal(ground.transform.position.x, ch.transform.position.x, 2);

        Input.SetKey("right", true);
        Engine.Run(1f);
        Input.SetKey("right", false);
        // Holding right for one second moves the character 0.15 to 0.3 units ahead of the
        // platform, and the camera follows it down to a y between -0.5 and -0.3.
        Assert.InRange(ch.transform.position.x - ground.transform.position.x, 0.15f, 0.3f);
        Assert.InRange(cam.transform.position.y, -0.5f, -0.3f);

        // Jumps from the moving platform land back on it, and the character rides it again.
        float y = ch.transform.position.y;
        for (int i = 0; i < 3; i++)
        {
            Input.SetKey("space", true);
            // Ten frames of jump input must lift the character more than one unit and detach it
            // from the platform.
            Engine.Step(10);
            Input.SetKey("space", false);
            Assert.True(ch.transform.position.y > y + 1f);
            Assert.Null(ch.transform.parent);
            Engine.Run(1f);
            Assert.Equal(ground.transform, ch.transform.parent);
            Assert.Equal(y, ch.transform.position.y, 2);
            // The ground is scaled (4, 0.2, 1), so this check ensures that landing and reparenting
            // do not stretch the character.
            Assert.Equal(Vector3.one, ch.transform.lossyScale);
        }

        // The finish trigger is enabled only now, so the earlier jumps cannot end the page. This
        // jump reaches the wide trigger at y -0.8, which must load "1101".
        end.active = true;
        Input.SetKey("space", true);
        Engine.Step(10);
        Engine.Run(1f);
        Assert.Equal("1101", Application.loadedLevelName);
    }

    [Fact]
    public void Job20_TapToAdvancePages()
    {
        GameObject me = null, button = null;
        Page(() =>
        {
            Camera cam = Cam();
            Make("_UI");
            me = Scenes.Box("me", new Vector3(1f, 1f, 0f), 0.3f);
            me.AddComponent<TouchMe>();
            me.AddComponent<TouchNext>().target = "next";
            button = Scenes.Box("button", new Vector3(2f, 1f, 0f), 0.3f);
            button.AddComponent<TouchButton>().othoCam = cam;
        });
        Vector2 at = Engine.ScreenPoint(button);
        // The button is hidden while the touch is held and shown again when the touch ends.
        Input.SetTouches(new Touch(at, TouchPhase.Began));
        Engine.Step();
        Assert.False(button.renderer.enabled);
        Input.SetTouches(new Touch(at, TouchPhase.Ended));
        Engine.Step();
        Assert.True(button.renderer.enabled);
        // Pressing the mouse on "me" hides it but keeps the page. The change to "next" happens
        // only on release.
        Input.SetMouse(Engine.ScreenPoint(me), true);
        Engine.Step();
        Assert.False(me.renderer.enabled);
        Assert.Equal("page", Application.loadedLevelName);
        Input.SetMouse(Engine.ScreenPoint(me), false);
        Engine.Step();
        Assert.Equal("next", Application.loadedLevelName);

        GameObject hint = null, handA = null, handB = null;
        Page(() =>
        {
            Cam();
            Make("SpriteForward").AddComponent<TouchNext>().target = "next";
            handA = Shown("handA");
            handB = Shown("handB");
            hint = Scenes.Box("hint", new Vector3(1f, 1f, 0f), 0.3f);
            Hand hand = hint.AddComponent<Hand>();
            hand.hand = handA;
            hand.handDn = handB;
            Shown("Hand");
            Shown("HandDn");
            Scenes.Box("hint0605", new Vector3(2f, 1f, 0f), 0.3f).AddComponent<Hand0605>();
        });
        // The hint cycles over time: at 0.6 s the pressed-hand sprite shows and the others are
        // hidden, and by 1.1 s handA and the named "Hand" object are shown again.
        Engine.Run(0.6f);
        Assert.False(handA.renderer.enabled);
        Assert.True(handB.renderer.enabled);
        Assert.False(Play.Find("Hand").renderer.enabled);
        Engine.Run(0.5f);
        Assert.True(handA.renderer.enabled);
        Assert.True(Play.Find("Hand").renderer.enabled);
        // Tapping the hint removes it without leaving the page. Tapping hint0605 is what moves to
        // "next".
        Engine.Tap(hint);
        Assert.Null(Play.Find("hint"));
        Assert.Equal("page", Application.loadedLevelName);
        Engine.Tap(Play.Find("hint0605"));
        Assert.Equal("next", Application.loadedLevelName);

        GameObject pilo = null, bell = null;
        AudioSource load = null;
        Page(() =>
        {
            Cam();
            Make("SpriteForward").AddComponent<TouchNext>().target = "next";
            load = Sound("loadSound");
            load.Play();
            pilo = Scenes.Box("pilo", new Vector3(1f, 1f, 0f), 0.3f);
            pilo.AddComponent<AudioSource>();
            pilo.AddComponent<pilosoundTouch>().soundPlayTime = 1f;
            bell = Scenes.Box("bell", new Vector3(2f, 1f, 0f), 0.3f, "playSound");
            bell.AddComponent<AudioSource>();
            bell.AddComponent<SoundPlay>();
        });
        // Tapping the bell stops the load sound that was playing and plays the bell's own sound.
        Engine.Tap(bell);
        Assert.False(load.isPlaying);
        Assert.True(bell.audio.isPlaying);
        Engine.Tap(pilo);
        Assert.True(pilo.audio.isPlaying);
        // After pilo is tapped, the page must still be showing at 0.9 s and have moved on by 1.2
        // s, around the 1 s soundPlayTime.
        Engine.Run(0.9f);
        Assert.Equal("page", Application.loadedLevelName);
        Engine.Run(0.3f);
        Assert.Equal("next", Application.loadedLevelName);
    }

    [Fact]
    public void Job21_TapToAnimatePages()
    {
        GameObject light = null, dark = null, tom = null, lamp = null, pillo = null, rotor = null, sparks = null, note = null, train = null;
        GameObject[] riders = null;
        Page(() =>
        {
            Camera cam = Cam();
            Make("othoCamerabg").AddComponent<Camera>();
            foreach (string s in new[] { "GameSoundtsleep", "GameSoundssleep", "GameSoundhehe" }) Sound(s);
            GameObject root = Scenes.Make("root", new Vector3(0f, -5f, 0f));
            dark = Make("dark");
            // Scenes.Animated builds animated children under root, each with the listed clips, so
            // the checks can read which clip is playing.
            tom = Scenes.Animated("tom", root, 1f, "t0407a", "t0407b");
            lamp = Make("lamp");
            lamp.AddComponent<Light>();
            light = Scenes.Box("switch", new Vector3(0.2f, 0.3f, 0f), 0.3f);
            light.AddComponent<Animation>();
            light.animation.AddClip("0407idle", 1f);
            light.animation.AddClip("0407OnOff", 1f);
            light.AddComponent<AudioSource>();
            StandOnOff onOff = light.AddComponent<StandOnOff>();
            onOff.dark1 = dark.transform;
            onOff.tom = tom;
            onOff.mylight = lamp;

            pillo = Scenes.Animated("pillo", root, 1f, "jump");
            touchAnimation08 toucher = Scenes.Box("pilloButton", new Vector3(0.8f, 0.3f, 0f), 0.3f).AddComponent<touchAnimation08>();
            toucher.actionAni = "jump";
            toucher.pillo = pillo;
            toucher.cam = cam;

            rotor = Scenes.Box("rotor", new Vector3(1.5f, 0.3f, 0f), 0.3f);
            RotateController rotate = rotor.AddComponent<RotateController>();
            rotate.rotateValue = 90f;
            sparks = Make("sparks");
            sparks.AddComponent<ParticleEmitter>();
            rotate.particle = sparks;

            note = Scenes.Box("note", new Vector3(0.2f, 1.6f, -0.5f), 0.15f);
            note.AddComponent<MusicNoteController>().particle_note3 = Engine.Prefab("noteParticle");

            train = Scenes.Box("train", new Vector3(2.6f, 0.3f, 0f), 0.3f);
            PagelistTrainController t = train.AddComponent<PagelistTrainController>();
            // The train gets one wheel sprite. The five riders each get fly, success and idle
            // clips, named with their own prefix.
            t.wheels = new[] { Scenes.Make("wheel", Vector3.zero, train).AddComponent<tk2dSprite>() };
            string[] names = { "pipi1", "pipi2", "pipi3", "alnotia", "ts" };
            riders = names.Select(n => Scenes.Animated(n, root, 1f, n + "@game_cook_fly", n + "@game_mscore_success_v02",
                n + "@game_mscore_success", n + "@idle")).ToArray();
            t.pipi1Obj = riders[0];
            t.pipi2Obj = riders[1];
            t.pipi3Obj = riders[2];
            t.alnotiaObj = riders[3];
            t.tsObj = riders[4];
            t.soundJump = new AudioClip();
            t.main = cam;
        });
        // The first tap on the switch moves the dark overlay to x -10, turns the lamp off, plays
        // tom's t0407a clip and the sleep sound. The second tap moves the overlay back to x 0,
        // sets intensity to 1 and plays "hehe". The switch's own sound plays on both taps.
        Engine.Tap(light);
        Assert.Equal(-10f, dark.transform.position.x, 3);
        Assert.Equal(0f, lamp.light.intensity);
        Assert.True(tom.animation.IsPlaying("t0407a"));
        Assert.Single(Play.Find("GameSoundtsleep").audio.played);
        Engine.Tap(light);
        Assert.Equal(0f, dark.transform.position.x, 3);
        Assert.Equal(1f, lamp.light.intensity);
        Assert.Single(Play.Find("GameSoundhehe").audio.played);
        Assert.Equal(2, light.audio.played.Count);

        Assert.False(pillo.animation.isPlaying);
        Engine.Tap(Play.Find("pilloButton"));
        Assert.True(pillo.animation.IsPlaying("jump"));

        // A tap on the rotor sets the sparks' maxEmission to 10 and turns the rotor 90 degrees
        // within half a second.
        Engine.Tap(rotor);
        Assert.Equal(10f, sparks.particleEmitter.maxEmission);
        float z = rotor.transform.eulerAngles.z;
        Engine.Run(0.5f);
        Assert.Equal(90f, rotor.transform.eulerAngles.z - z, 1);

        Vector3 start = new Vector3(0.2f, 1.6f, -0.5f);
        // The note rises more than 0.4 above its start, then falls more than 0.3 below it while
        // drifting more than 0.8 to the right. Tapping it destroys it and spawns a noteParticle
        // clone.
        Engine.Run(0.4f);
        Assert.True(note.transform.position.y > start.y + 0.4f);
        Engine.Run(0.9f);
        Assert.True(note.transform.position.y < start.y - 0.3f);
        Assert.True(note.transform.position.x > start.x + 0.8f);
        Engine.Tap(note);
        Assert.Null(Play.Find("note"));
        Assert.NotNull(Play.Find("noteParticle(Clone)"));

        // Tapping the train starts the riders' fly and success clips and plays the jump sound
        // once. At 0.5 s the train is 1.5 above its start, at 1.8, and by 1.1 s it is back at 0.3
        // with the riders idle.
        Engine.Tap(train);
        Assert.True(riders[0].animation.IsPlaying("pipi1@game_cook_fly"));
        Assert.True(riders[4].animation.IsPlaying("ts@game_mscore_success"));
        Assert.Single(train.audio.played);
        Engine.Run(0.5f);
        Assert.Equal(1.8f, train.transform.position.y, 2);
        Engine.Run(0.6f);
        Assert.Equal(0.3f, train.transform.position.y, 3);
        Assert.True(riders[0].animation.IsPlaying("pipi1@idle"));
        Assert.True(riders[3].animation.IsPlaying("alnotia@idle"));
    }

    [Fact]
    public void Job22_TimedPageEffects()
    {
        GameObject fade = null, distance = null, spark = null, blinker = null, swing = null, dancer = null, cam = null, fruit = null, trail = null;
        GameObject[] clouds = null;
        Shutter shutter = null;
        FruitAniController cut = null;
        // The two page materials start red, so the check that page0101 turns them white shows that
        // the script really set them.
        Material glow = new Material(), tt = new Material { color = Color.red }, ts = new Material { color = Color.red };
        Page(() =>
        {
            cam = Cam().gameObject;
            cam.AddComponent<Animation>();
            CameraAnimationSelect select = cam.AddComponent<CameraAnimationSelect>();
            select.ipadAnimation = new AnimationClip("ipad", 1f);
            select.androidAnimation = new AnimationClip("android", 1f);
            // All five camera scripts are added by type in one loop. Only their side effects are
            // checked, through the lack of errors in the log at the end.
            foreach (System.Type t in new[] { typeof(MainCameraRatio), typeof(addPath), typeof(pageTimer), typeof(ChickenMove0103), typeof(engineBG) })
                cam.AddComponent(t);

            fade = Shown("fade");
            FadeController f = fade.AddComponent<FadeController>();
            f.startTimeValue = 1f;
            f.timeWhiteValue = 1f;
            f.endFlag = true;
            f.endTimeValue = 3f;
            f.endTimeWhiteValue = 1f;
            f.endTimeIsWhiteFlag = false;
            distance = Make("distance");
            DistanceController d = distance.AddComponent<DistanceController>();
            d.startTimeValue = 1f;
            d.endTimeValue = 3f;
            spark = Make("spark");
            Make("sparkHolder").AddComponent<ParticleController>().particle = spark;

            clouds = Enumerable.Range(0, 8).Select(i => Shown("cloud" + i)).ToArray();
            cloud1003 c = Make("clouds").AddComponent<cloud1003>();
            c.clouda1 = clouds[0]; c.clouda2 = clouds[1]; c.cloudb1 = clouds[2]; c.cloudb2 = clouds[3];
            c.cloudc1 = clouds[4]; c.cloudc2 = clouds[5]; c.cloudd1 = clouds[6]; c.cloudd2 = clouds[7];
            blinker = Shown("blinker");
            blinker.AddComponent<blink>().splight = Shown("splight");
            Make("glow").AddComponent<light020602>().light = glow;
            swing = Scenes.Animated("swing", cam, 1f, "swing");
            swing.AddComponent<pingpongAni>().ani = "swing";
            dancer = Scenes.Animated("dancer", cam, 1f, "dance");
            dancer.AddComponent<AlnotiaAniController>().actionAni = "dance";

            GameObject s = Make("Shutter");
            shutter = s.AddComponent<Shutter>();
            shutter.up = Scenes.Make("up", Vector3.zero, s).transform;
            shutter.dn = Scenes.Make("dn", Vector3.zero, s).transform;

            fruit = Make("fruitAni");
            cut = fruit.AddComponent<FruitAniController>();
            cut.right = Scenes.Make("right", new Vector3(0.1f, 0f, 0f), fruit);
            cut.left = Scenes.Make("left", new Vector3(-0.1f, 0f, 0f), fruit);
            cut.particle = Scenes.Make("juice", Vector3.zero, fruit);
            cut.particle_knife = Scenes.Make("knife", Vector3.zero, fruit);
            // Each of the four cut steps is given 0.5 s. The fruit is expected to travel 1 unit in
            // x by 2.5 s, with the right half dropping below y -1.4 and the halves more than 1
            // unit apart.
            cut.timeStep1 = cut.timeStep2 = cut.timeStep3 = cut.timeStep4 = 0.5f;
            cut.distanceStep1X = 1f;
            cut.rotateNum = 1;
            page0101 page = Make("page0101").AddComponent<page0101>();
            page.Tt = tt;
            page.Ts = ts;
            trail = Make("trail");
            trail.AddComponent<SliceTrailController>();
        });
        // These checks read the state right after the page is built, before any time passes: the
        // android camera clip is playing, the fade is transparent, sparks and juice are inactive,
        // the first cloud is hidden, the swing plays backwards, and the shutter top sits at 1.44.
        Assert.True(cam.animation.IsPlaying("android"));
        Assert.Equal(0f, fade.renderer.material.color.a);
        Assert.Equal(new Vector3(10f, 1f, -2f), distance.transform.position);
        Assert.False(spark.active);
        Assert.False(clouds[0].renderer.enabled);
        Assert.Equal(-1f, swing.animation["swing"].speed);
        Assert.Equal(1.44f, shutter.up.localPosition.y);
        Assert.False(cut.particle.active);
        Assert.Equal(Color.white, tt.color);
        Assert.Equal(Color.white, ts.color);
        // The trail object must remove itself when it receives destroyTrail. The trail and the
        // shutter-open effect are both checked after 0.7 s.
        trail.SendMessage("destroyTrail");
        shutter.open = true;
        Engine.Run(0.7f);
        Assert.False(blinker.renderer.enabled);
        Assert.Equal(-1.8f, shutter.dn.localPosition.y);
        Assert.Null(Play.Find("trail"));

        // At 2.5 s the fade is nearly opaque, the distance object has moved to z -1.605, sparks
        // are on, and only the first of each cloud pair is shown. The glow alpha is 0.2 and the
        // swing now plays forward.
        Engine.Run(1.8f);
        Assert.True(fade.renderer.material.color.a > 0.9f);
        Assert.Equal(-1.605f, distance.transform.position.z, 3);
        Assert.True(spark.active);
        Assert.True(clouds[0].renderer.enabled && !clouds[1].renderer.enabled && !clouds[6].renderer.enabled);
        Assert.Equal(0.2f, glow.color.a);
        Assert.Equal(1f, swing.animation["swing"].speed);
        Assert.True(swing.animation.IsPlaying("swing"));
        Assert.True(dancer.animation.IsPlaying("dance"));
        Assert.True(cut.particle.active && !cut.particle_knife.active);
        Assert.Equal(1f, fruit.transform.position.x, 3);
        Assert.True(cut.right.transform.position.y < -1.4f);
        Assert.True(cut.right.transform.position.x - cut.left.transform.position.x > 1f);

        // By 3.6 s the fade has dropped below half and the distance object is at x 10.1. By 5.7 s
        // the last cloud pair has swapped, the glow alpha is 0, and the log has no line starting
        // with "Error".
        Engine.Run(1.1f);
        Assert.True(fade.renderer.material.color.a < 0.5f);
        Assert.Equal(10.1f, distance.transform.position.x, 3);
        Engine.Run(2.1f);
        Assert.True(clouds[6].renderer.enabled && !clouds[7].renderer.enabled);
        Assert.Equal(0f, glow.color.a);
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
    }
}
