/*
 * Tests for storybook page scripts, one per page. Each test builds the page's objects in code
 * through Play.Page, then drives it with scripted input: mouse positions, touches, keys, frame
 * steps and timed runs. It checks positions, sounds, animations and the loaded level name. Small
 * static helpers set up the shared pieces: an orthographic main camera, a tap-to-advance sprite,
 * the puzzle grid and the drag and touch gestures. Tests that end on a scene change register an
 * empty scene under that name, so the load has somewhere to go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// Storybook pages 13 to 17: each test builds its own page scene and plays it.
public class PageTests1
{
    static GameObject Cam()
    {
        // The camera centres on (1.5, 1) and has an orthographic size of 1.2, so the view is 2.4
        // world units tall. Several expected positions below are worked out from this zoom.
        GameObject cam = Scenes.Make("othoCamera", new Vector3(1.5f, 1f, -10f));
        // The tag is what lets Camera.main find this camera. Drag and LookAtCam checks go through
        // Camera.main.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 1.2f;
        return cam;
    }

    /// <summary>
    /// This is a tap-to-advance sprite that loads the scene named "next". Tests that use it
    /// register an empty scene under that name, so the scene change can be seen in
    /// Application.loadedLevelName.
    /// </summary>
    static void Next() { Scenes.Make("SpriteForward", Vector3.zero).AddComponent<TouchNext>().target = "next"; }

    /// <summary>
    /// The argument is an absolute page time, not a duration. For example, at Time.time 0.5,
    /// Until(1.04f) runs the engine for 0.54 s, which keeps later checkpoints fixed however long
    /// earlier steps took.
    /// </summary>
    static void Until(float time) { Engine.Run(time - Time.time); }

    static AudioSource Sound(GameObject go) { return go.AddComponent<AudioSource>(); }

    // Twelve pieces on a 4x3 grid of slots, and twelve start spots to the right.
    static void Pieces(GameObject[] pzl, GameObject[] start)
    {
        // Slot i sits in column i % 4 and row i / 4, at 0.5 spacing. Its start spot is the same
        // place shifted 3 units right. For example, piece 5 goes to (0.5, 0.5) and start5 to (3.5,
        // 0.5).
        for (int i = 0; i < 12; i++)
        {
            pzl[i] = Scenes.Box("piece" + i, new Vector3(i % 4 * 0.5f, i / 4 * 0.5f, 0), 0.2f, "Moveable");
            Sound(pzl[i]);
            pzl[i].AddComponent<puzzle16>();
            start[i] = Scenes.Make("start" + i, new Vector3(3 + i % 4 * 0.5f, i / 4 * 0.5f, 0));
        }
    }

    static void Drag(GameObject piece, Vector3 to)
    {
        // Each Drag takes three frames: press on the piece's screen point, move to the target
        // while held, then release there. The drop point is given in world space and converted
        // through the main camera.
        Input.SetMouse(Engine.ScreenPoint(piece), true);
        Engine.Step();
        Input.SetMouse(Camera.main.WorldToScreenPoint(to), true);
        Engine.Step();
        Input.SetMouse(Camera.main.WorldToScreenPoint(to), false);
        Engine.Step();
    }

    static bool AtStartSpots(GameObject[] pzl, GameObject[] start)
    {
        // The check is true only when every start spot holds exactly one piece and every piece
        // sits on the startPosition its own puzzle16 recorded. Together these mean the pieces fill
        // the start spots one to one.
        return start.All(s => pzl.Count(p => p.transform.position == s.transform.position) == 1)
            && pzl.All(p => p.transform.position == p.GetComponent<puzzle16>().startPosition);
    }

    [Fact]
    public void Job13_PuzzlePage()
    {
        // Both pages in this test share these arrays. Pieces refills them for the fly page, so
        // they always point at the live scene's objects.
        GameObject[] pzl = new GameObject[12], start = new GameObject[12];
        Play.Page("16", () =>
        {
            ChickenMove16 move = Cam().AddComponent<ChickenMove16>();
            Pieces(move.pzl = pzl, move.start = start);
            move.particle = Scenes.Make("particle", Vector3.zero);
            Next();
        });
        Engine.RegisterScene("next", () => { });
        // The page must have moved every piece onto a start spot. The next check requires at least
        // one piece to be off its own start spot, so the layout is shuffled and not the identity.
        Assert.True(AtStartSpots(pzl, start));
        Assert.Contains(Enumerable.Range(0, 12), k => pzl[k].transform.position != start[k].transform.position);

        puzzle16 first = pzl[0].GetComponent<puzzle16>();
        // A drop 0.3 units from the slot must not match. The following drop, 0.05 units off on
        // each axis, must match and snap exactly onto matchPosition.
        Drag(pzl[0], first.matchPosition + new Vector3(0.3f, 0, 0));
        Assert.False(first.match);
        Drag(pzl[0], first.matchPosition + new Vector3(0.05f, 0.05f, 0));
        Assert.True(first.match);
        Assert.Equal(first.matchPosition, pzl[0].transform.position);
        foreach (GameObject piece in pzl.Skip(1)) Drag(piece, piece.GetComponent<puzzle16>().matchPosition);
        // After the last piece is placed, the page must still be showing at 1.9 s and have moved
        // to "next" by 2.1 s.
        Engine.Run(1.9f);
        Assert.Equal("16", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("next", Application.loadedLevelName);

        Play.Page("16fly", () =>
        {
            FlyPuzzle16 fly = Scenes.Make("fly", Vector3.zero).AddComponent<FlyPuzzle16>();
            Pieces(fly.pzl = pzl, fly.start = start);
        });
        // Pieces fly back one after another. By 0.5 s the first has played its sound, while the
        // last has not yet played and still sits at (1.5, 1, 0), the camera's centre in x and y.
        Engine.Run(0.5f);
        Assert.NotEmpty(pzl[0].audio.played);
        Assert.Empty(pzl[11].audio.played);
        Assert.Equal(new Vector3(1.5f, 1f, 0), pzl[11].transform.position);
        Engine.Run(2.5f);
        // Three seconds after the page opens, all pieces are back on the start spots, and each has
        // played its sound exactly once.
        Assert.True(AtStartSpots(pzl, start));
        Assert.All(pzl, p => Assert.Single(p.audio.played));
    }

    static GameObject Fruit(string name)
    {
        GameObject fruit = Engine.Prefab(name);
        fruit.AddComponent<LookAtCam>();
        return fruit;
    }

    /// <summary>
    /// Lane 0 lies at x = 3 and lane 6 at x = -3, so a higher lane index means a lower x. Lane 3 is
    /// the centre, at x = 0.
    /// </summary>
    static Vector3 Lane(int i, float z) { return new Vector3(3 - i, 0, z); }

    [Fact]
    public void Job14_LaneRunnerPage()
    {
        Controller1119 c = null;
        Play.Page("1119", () =>
        {
            Cam();
            c = Scenes.Make("Controller1119", Vector3.zero).AddComponent<Controller1119>();
            c.interval = 2.5f;
            GameObject ch = Scenes.Make("CH", Vector3.zero);
            ch.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
            ch.AddComponent<Rigidbody>().isKinematic = true;
            GameObject runner = Engine.Prefab("runner");
            BoxCollider trigger = runner.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = Vector3.one * 0.5f;
            runner.AddComponent<PathExample1>().path = new Transform[2];
            player1119 p = runner.AddComponent<player1119>();
            p.pa = Engine.Prefab("pa");
            p.pa2 = Engine.Prefab("pa2");
            // All seven runner slots use the same prefab. Five of the seven fruit entries are
            // plain apple.
            c.runners = Enumerable.Repeat(runner, 7).ToArray();
            GameObject apple = Fruit("apple");
            c.fruits = new[] { apple, apple, apple, apple, apple, Fruit("appleEat"), Fruit("Dung") };
            c.tPoints = Enumerable.Range(0, 7).Select(i => Scenes.Make("lane" + i, Lane(i, 0))).ToArray();
            c.fruitsStartPoints = Enumerable.Range(0, 7).Select(i => Scenes.Make("from" + i, Lane(i, 5)).transform).ToArray();
            c.rails = Enumerable.Range(0, 7).Select(i => Scenes.Make("rail" + i, Lane(i, 5))).ToArray();
            foreach (GameObject rail in c.rails)
            {
                // Each rail gets two child points at the rail's x: one at z 0 and one at z -5.
                Scenes.Make("r0", new Vector3(rail.transform.position.x, 0, 0), rail);
                Scenes.Make("r1", new Vector3(rail.transform.position.x, 0, -5), rail);
            }
            c.scorePoints = Enumerable.Range(0, 10).Select(i => Scenes.Make("score" + i, new Vector3(i * 0.3f, 2, 0))).ToArray();
            c.scoreFruits = new GameObject[10];
            Sound(Scenes.Make("fruitsSound", Vector3.zero));
            Sound(Scenes.Make("dungSound", Vector3.zero));
        });
        Engine.RegisterScene("1120", () => { });
        // A fixed seed makes the sequence of runners and fruits repeat on every run, so the
        // expected score after each runner is stable.
        Random.seed = 3;
        Transform chT = Play.Find("CH").transform;
        int lane = 3;
        Action<int> move = to =>
        {
            // Each step presses and releases one arrow key over two frames. A higher target lane
            // is reached with "left". For example, move(4) from lane 3 presses left once, and the
            // character goes from x 0 to x -1. The trailing 0.12 s gives the character time to
            // settle.
            for (; lane != to; lane += to > lane ? 1 : -1)
            {
                string key = to > lane ? "left" : "right";
                Input.SetKey(key, true);
                Engine.Step();
                Input.SetKey(key, false);
                Engine.Step();
            }
            Engine.Run(0.12f);
        };
        Assert.Equal(Lane(3, 0), chT.position);
        move(4);
        Assert.Equal(Lane(4, 0), chT.position);
        // A touch swipe 100 pixels to the right must move the character from lane 4 back to lane
        // 3. The lane variable is reset by hand afterwards, because only move() tracks it.
        Input.SetMouse(new Vector3(600, 300, 0), false);
        Input.SetTouches(new Touch(new Vector2(600, 300), TouchPhase.Began));
        Engine.Step();
        Input.SetMouse(new Vector3(700, 300, 0), false);
        Input.SetTouches(new Touch(new Vector2(700, 300), TouchPhase.Ended));
        Engine.Step();
        Engine.Run(0.12f);
        lane = 3;
        Assert.Equal(Lane(3, 0), chT.position);

        // The player runs into plain fruit, meets appleEat and Dung once each when there is score to lose, and dodges the rest.
        HashSet<string> met = new HashSet<string>();
        // The loop handles up to 40 runners and stops early once the page has loaded "1120".
        for (int n = 0; n < 40 && Application.loadedLevelName == "1119"; n++)
        {
            GameObject run = null;
            // The loop waits up to 150 frames for a runner clone to appear. Each runner must carry
            // exactly one child, its fruit, and that fruit must face the camera to within 0.05.
            for (int f = 0; f < 150 && run == null; f++, Engine.Step()) run = Play.Find("runner(Clone)");
            Transform fruit = run.transform.Cast<Transform>().Single();
            Vector3 toCam = (Camera.main.transform.position - fruit.position).normalized;
            Assert.True(Vector3.Distance(fruit.rotation * Vector3.forward, toCam) < 0.05f);
            // Rounding 3 - x turns the runner's x back into a lane index. For example, x = -1
            // gives lane 4.
            int at = (int)Math.Round(3 - run.transform.position.x), before = c.scoreFruits.Count(f => f != null);
            // Plain apples are always met. appleEat and Dung are met only when the score is at
            // least 2, and only the first time each name shows up, so each is met once.
            bool meet = fruit.name == "apple(Clone)" || before >= 2 && met.Add(fruit.name);
            // To meet a fruit, the player moves to its lane. Otherwise the player stays put unless
            // the fruit shares the current lane, in which case the player steps one lane aside, to
            // lane 5 from lane 6.
            move(meet ? at : at != lane ? lane : lane == 6 ? 5 : lane + 1);
            for (int f = 0; f < 150 && run != null; f++) Engine.Step();
            Assert.True(run == null);
            if (Application.loadedLevelName != "1119") break;
            // A dodged fruit leaves the score unchanged. Dung resets it to 0, appleEat takes one
            // away and apple adds one. For example, with a score of 3, appleEat gives 2.
            int expected = !meet ? before : fruit.name == "Dung(Clone)" ? 0 : fruit.name == "appleEat(Clone)" ? before - 1 : before + 1;
            Assert.Equal(expected, c.scoreFruits.Count(f => f != null));
            Assert.Equal(expected, Controller1119.currentScorePosition);
        }
        Assert.Equal("1120", Application.loadedLevelName);
        Assert.Equal(2, met.Count);
        Assert.True(Play.Logged("path end"));
        // The score position is static, so it is reset here to stop it leaking into other tests.
        Controller1119.currentScorePosition = 0;
    }

    /// <summary>
    /// These are the two spots where the box may hide. The test only requires that it starts on one
    /// of them.
    /// </summary>
    static readonly Vector3[] hide = { new Vector3(0.5f, -0.7f, 1f), new Vector3(1.3f, -0.7f, 1f) };

    static void HidePage(bool tommy)
    {
        Cam();
        Scenes.Box("screen", new Vector3(5, 5, -2), 2f, "CubeScreen").AddComponent<MoveBox>();
        GameObject b = Scenes.Make("box", Vector3.zero);
        Sound(b);
        Transform[] points = hide.Select(p => Scenes.Make("hide", p).transform).ToArray();
        // The tommy variant uses box0518 and a TS animation with idle and t0504 clips. The other
        // variant uses the plain box script on the same points.
        if (tommy)
        {
            b.AddComponent<box0518>().hidePoint = points;
            Animation ts = Scenes.Make("TS", Vector3.zero).AddComponent<Animation>();
            ts.AddClip("idle", 10);
            ts.AddClip("t0504", 10);
            ts.Play("idle");
        }
        else b.AddComponent<box>().hidePoint = points;
        // Game sound is playing when the page starts. The test later expects it to have stopped
        // once the box plays its sound.
        Sound(Scenes.Make("GameSound", Vector3.zero)).Play();
        Next();
    }

    [Fact]
    public void Job15_HideAndSeekPages()
    {
        // The same checks run for both variants. Only the TS animation checks and the run length
        // before the scene change differ between them.
        foreach (bool tommy in new[] { false, true })
        {
            Play.Page("hide", () => HidePage(tommy));
            Engine.RegisterScene("next", () => { });
            GameObject b = Play.Find("box"), cube = Play.Find("screen");
            Assert.Contains(b.transform.position, hide);
            Assert.Empty(b.audio.played);
            if (tommy) Assert.False(Play.Find("TS").animation.isPlaying);
            // The loop steps until the box plays its first sound, which must happen between 0.3 s
            // and 1.5 s into the page.
            for (int i = 0; i < 100 && b.audio.played.Count == 0; i++) Engine.Step();
            Assert.InRange(Time.time, 0.3f, 1.5f);
            Assert.False(Play.Find("GameSound").audio.isPlaying);
            if (tommy) Assert.True(Play.Find("TS").animation.IsPlaying("t0504"));
            Engine.Run(tommy ? 2.4f : 4.7f);
            Assert.Single(b.audio.played);
            // By this point the screen cube must have reached this exact position. Just 0.2 s
            // later the page moves on to "next".
            Assert.Equal(new Vector3(0.9270427f, -0.684292f, -2.023823f), cube.transform.position);
            Assert.Equal("hide", Application.loadedLevelName);
            Engine.Run(0.2f);
            Assert.Equal("next", Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Returns the index of the first box that has an iTween component attached, or -1 when none
    /// has.
    /// </summary>
    static int Shaking(GameObject[] boxes) { return Array.FindIndex(boxes, b => b.GetComponent<iTween>() != null); }

    static void TouchDrag(GameObject go, float dx)
    {
        Vector3 p = Engine.ScreenPoint(go);
        // The gesture takes three frames: Began at the object's screen point, Moved by dx pixels,
        // then Ended. The mouse position follows the touch, with the button up.
        foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
        {
            if (phase == TouchPhase.Moved) p.x += dx;
            Input.SetMouse(p, false);
            Input.SetTouches(new Touch(p, phase));
            Engine.Step();
        }
    }

    [Fact]
    public void Job16_WobblingBoxes()
    {
        GameObject[] a = new GameObject[3], b = new GameObject[3], c = new GameObject[3];
        Play.Page("0207", () =>
        {
            GameObject cam = Cam();
            for (int i = 0; i < 3; i++)
            {
                a[i] = Scenes.Box("a" + i, new Vector3(0.8f + i * 0.7f, 0.3f, 0), 0.4f, "Moveable");
                Sound(a[i]);
                b[i] = Scenes.Make("b" + i, new Vector3(0.8f + i * 0.7f, 1f, 0));
                c[i] = Scenes.Make("c" + i, new Vector3(0.8f + i * 0.7f, 1.7f, 0));
            }
            cam.AddComponent<ChickenMove0207>().boxes = a;
            Scenes.Make("shakeBoxes", Vector3.zero).AddComponent<ShakeBoxes>().boxes = b;
            Scenes.Make("shakeSprites", Vector3.zero).AddComponent<ShakeSprites>().boxes = c;
        });
        // By 1.04 s, one box in each of rows a and c is shaking. In row b, exactly one box is
        // tilted past 2.9 degrees while the other two stay at zero, and all three are back under
        // 0.1 degrees by 1.54 s.
        Until(1.04f);
        int wa = Shaking(a), wc = Shaking(c);
        Assert.True(wa >= 0 && wc >= 0);
        Assert.Single(b, x => x.transform.eulerAngles.z > 2.9f);
        Assert.Equal(2, b.Count(x => x.transform.eulerAngles.z == 0));
        Until(1.54f);
        Assert.All(b, x => Assert.True(x.transform.eulerAngles.z < 0.1f));

        GameObject touched = a[(wa + 1) % 3];
        float x0 = touched.transform.position.x;
        TouchDrag(touched, 30);
        // The dragged box must follow the finger at the camera's scale: 30 pixels times 1.2 / 360
        // gives 0.1 world units.
        Assert.Equal(x0 + 30 * 1.2f / 360, touched.transform.position.x, 4);
        Until(2.04f);
        // After the next box in row a is touched, the shaking in a passes over it. Row c advances
        // one box on its own timer.
        Assert.Equal((wa + 2) % 3, Shaking(a));
        Assert.Equal((wc + 1) % 3, Shaking(c));
        Until(2.6f);
        TouchDrag(a[wa], 0);
        TouchDrag(a[(wa + 2) % 3], 0);
        Until(3.1f);
        // Once every box in row a has been touched, none of them shakes, while row c keeps cycling
        // and returns to its first box by 4.1 s.
        Assert.Equal(-1, Shaking(a));
        Assert.Equal((wc + 2) % 3, Shaking(c));
        Until(4.1f);
        Assert.Equal(wc, Shaking(c));
    }

    static GameObject NewBubble()
    {
        for (int frame = 0; frame < 1000; frame++)
        {
            Engine.Step();
            for (int i = 0; i < 3; i++)
            {
                // Bubble clones are looked up by a name that ends in the current Time.time. Only a
                // bubble spawned in this frame is found. The method returns null after 1000 frames
                // with no spawn.
                GameObject bubble = Play.Find("bubble" + i + "(Clone)" + Time.time);
                if (bubble != null) return bubble;
            }
        }
        return null;
    }

    [Fact]
    public void Job17_BubblePage()
    {
        Play.Page("11", () =>
        {
            Cam();
            GeneratePop generator = Scenes.Make("generator", new Vector3(1.5f, 0.5f, 0)).AddComponent<GeneratePop>();
            GameObject pop = Engine.Prefab("pop");
            pop.AddComponent<Renderer>();
            pop.AddComponent<popDestory>();
            generator.pop = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject bubble = generator.pop[i] = Engine.Prefab("bubble" + i);
                bubble.AddComponent<Rigidbody>();
                bubble.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
                bubble.AddComponent<star11_1>().pops = pop;
            }
        });
        GameObject first = NewBubble();
        float born = Time.time;
        // The first bubble must appear between 8 s and 8.1 s, and the next about one second later.
        // In that second, the first bubble moves 0.35 to 0.45 units without sinking.
        Assert.InRange(born, 8f, 8.1f);
        Vector3 from = first.transform.position;
        GameObject second = NewBubble();
        Assert.InRange(Time.time - born, 0.97f, 1.03f);
        Assert.InRange(Vector3.Distance(from, first.transform.position), 0.35f, 0.45f);
        Assert.True(first.transform.position.y >= from.y);

        Vector3 at = second.transform.position;
        // Tapping a bubble destroys it and shows a pop within 0.01 of where it was. The pop is
        // hidden 0.2 s later and destroyed within another second.
        Engine.Tap(second);
        Assert.True(second == null);
        GameObject pop = Play.Find("pop(Clone)");
        Assert.True(pop.renderer.enabled);
        Assert.True(Vector3.Distance(at, pop.transform.position) < 0.01f);
        Engine.Run(0.2f);
        Assert.False(pop.renderer.enabled);
        Engine.Run(1f);
        Assert.True(pop == null);

        Play.Find("generator").GetComponent<GeneratePop>().enabled = false; // fewer bubbles: a quicker run
        // A bubble that is not tapped must still exist at 99.9 s of age and be gone 0.2 s later,
        // leaving a pop near its last position.
        Until(born + 99.9f);
        Assert.True(first != null);
        at = first.transform.position;
        Engine.Run(0.2f);
        Assert.True(first == null);
        Assert.True(Vector3.Distance(at, Play.Find("pop(Clone)").transform.position) < 0.1f);
    }
}
