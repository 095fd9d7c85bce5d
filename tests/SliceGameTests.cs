/*
 * Plays the fruit slice scene through the engine's stepping and tapping, then checks the game
 * state, score, best score, spawned objects and played sounds. Helpers find the manager, read the
 * score from its shown text, list active world objects by reading the engine's private static
 * object list, and place a still fruit at a spot. Every test loads the scene first, because the
 * manager and objects it finds belong to that scene. Several tests take the game past its start
 * popup and then disable the manager, so that only the fruit, bombs and characters they create are
 * on the field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The fruit slice game ("sceneslice"): GameSliceManager with its level rules, fruit, bombs and characters.
public class SliceGameTests
{
    /// <summary>
    /// Finds the GameSlice object again on every call, so a test that reloads the scene gets the
    /// new scene's manager.
    /// </summary>
    static GameSliceManager Manager() { return Play.Find("GameSlice").GetComponent<GameSliceManager>(); }

    /// <summary>
    /// The score comes from the text the score shows, so text that is not an integer throws a
    /// FormatException here.
    /// </summary>
    static int Score(GameSliceManager m) { return int.Parse(m.scoreText.shownText); }

    // The active objects of that name in the world.
    static List<GameObject> Active(string name)
    {
        // The field must exist and hold a List<GameObject>, or this line throws.
        var all = (List<GameObject>)typeof(Engine).GetField("objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // The name must match exactly, as in fruit(Clone), and deactivated objects still in the
        // list are left out.
        return all.Where(g => g.name == name && g.activeInHierarchy).ToList();
    }

    /// <summary>
    /// Tells which fruit was thrown and matches its halves, whose names add _l and _r.
    /// </summary>
    static string SpriteName(GameObject go)
    {
        tk2dSprite s = go.GetComponent<tk2dSprite>();
        return s.Collection.spriteNames[s.spriteId];
    }

    // The slice scene past its start popup, playing.
    static GameSliceManager Playing()
    {
        Play.Scene("sceneslice");
        // 2.1 seconds of engine time carry the game from ready into play, as the first test
        // checks.
        Engine.Run(2.1f);
        return Manager();
    }

    // A whole fruit standing still at a spot, worth the given points.
    static GameObject Still(GameSliceManager m, Vector3 at, int rotation, int points)
    {
        // The new fruit is picked as the last active fruit clone in the engine's list at exactly
        // that position.
        m.createFruitHalf(Def.CATEGORY_FRUIT, Scenes.Make("spot", at).transform, 0, Fruit.NORMAL, rotation);
        GameObject go = Active("fruit(Clone)").Last(g => g.transform.position == at);
        // Fixing the points keeps the test's score arithmetic known.
        go.GetComponent<Fruit>().FruitScore = points;
        return go;
    }

    /// <summary>
    /// Plays a whole game with its first launch, one slice, a bomb ending, a retry that is blocked
    /// and then works, and a second game that is left through stop.
    /// </summary>
    [Fact]
    public void Job05_FruitSliceGame()
    {
        Play.Scene("sceneslice");
        Random.seed = 28; // the first launch also throws a bomb
        Engine.Step();
        GameSliceManager m = Manager();
        Assert.Equal(GameSliceManager.STATE_READY, m.getGameState());
        // popupStart sits here while the game is ready and has moved down to y -0.7 once play
        // begins.
        Assert.Equal(new Vector3(1.5f, 1f, -0.5f), Play.Find("popupStart").transform.position);
        Engine.Run(2.1f);
        Assert.Equal(GameSliceManager.STATE_PLAY, m.getGameState());
        Assert.Equal(-0.7f, Play.Find("popupStart").transform.position.y);
        Assert.Empty(Active("fruit(Clone)"));
        foreach (string button in new[] { "stop", "retry" }) // the hidden clear popup's buttons are off the screen
            Assert.True(Camera.main.WorldToScreenPoint(Play.Find(button).transform.position).y < 0);

        Engine.Run(3.9f);
        // Single requires exactly one fruit and one bomb after the first launch with this seed.
        GameObject fruit = Active("fruit(Clone)").Single(), bomb = Active("bomb(Clone)").Single();
        string name = SpriteName(fruit);
        Engine.Tap(fruit);
        Assert.Equal("1", m.scoreText.shownText);
        // The slice sound is the clip named after the fruit's sprite.
        Assert.Equal(name, Play.Find("GameSlice").GetComponent<SoundSliceManager>().audioSource.played.Last().name);
        // Sorting makes the check independent of the order in which the halves were created.
        Assert.Equal(new[] { name + "_l", name + "_r" }, Active("fruit(Clone)").Select(SpriteName).OrderBy(s => s));
        Assert.NotNull(Play.Find("scoreEffect(Clone)"));

        Engine.Tap(bomb);
        Assert.Equal(GameSliceManager.STATE_END, m.getGameState());
        Assert.Equal(1, Def.getBestScore());
        Assert.Equal(new Vector3(1.5f, 1f, -0.5f), Play.Find("popupClear").transform.position);
        Engine.Run(1f);
        Engine.Tap(Play.Find("retry")); // still shaking: no effect
        Engine.Step();
        Assert.Equal(GameSliceManager.STATE_END, m.getGameState());
        // Retry works 1.3 seconds after the end and returns the game to ready.
        Engine.Run(0.3f);
        Engine.Tap(Play.Find("retry"));
        Engine.Step();
        Assert.Equal(GameSliceManager.STATE_READY, m.getGameState());
        Engine.Run(2.1f);
        Assert.Equal(GameSliceManager.STATE_PLAY, m.getGameState());

        // The cap of 2000 frames stops the test from hanging if no bomb is ever launched.
        for (int i = 0; i < 2000 && Active("bomb(Clone)").Count == 0; i++) Engine.Step();
        Engine.Run(0.5f);
        Engine.Tap(Active("bomb(Clone)").Single());
        Engine.Run(1.2f);
        Engine.Tap(Play.Find("stop"));
        Engine.Step();
        Assert.Equal("main", Application.loadedLevelName);
    }

    /// <summary>
    /// For each level, the same seed is replayed without and with launch polling. The test checks
    /// the launch pace and when characters come.
    /// </summary>
    [Fact]
    public void GameLvController_LevelPaceAndCharacters()
    {
        Play.Scene("sceneslice");
        GameSliceManager m = Manager();
        GameLvController lv = new GameLvController(m);
        // Seconds between launches at levels 0 to 4.
        float[] pace = { 3f, 2.5f, 2f, 1.8f, 1.5f };
        for (int level = 0; level < 5; level++)
        {
            List<int>[] withCharacter = { new List<int>(), new List<int>() };
            for (int bombs = 0; bombs < 2; bombs++) // the same game without and with the launches' bomb requests
            {
                Random.seed = level;
                lv.startInfo();
                for (int n = 0; n < 40; n++)
                {
                    // Count is set directly. Levels 0 to 3 cycle the offset from 0 to 9 so the
                    // count stays inside the level; level 4 runs it on to 39. For example, level 0
                    // with n 13 gives LEVEL_COUNT[0] + 3.
                    m.count = GameLvController.LEVEL_COUNT[level] + (level < 4 ? n % 10 : n);
                    if (lv.getFruitInfo().ChID != CharacterController.NONE) withCharacter[bombs].Add(n);
                    Assert.Equal(level, lv.getLevel());
                    for (int launch = 0; launch < 3 * bombs; launch++)
                    {
                        // frames counts the calls until availableFruit turns true. The time waited
                        // must fall between the level's pace and one frame above it, for example
                        // 1.999 up to 2 plus one frame at level 2.
                        int frames = 1;
                        while (!lv.availableFruit(0)) frames++;
                        Assert.InRange(frames * Time.deltaTime, pace[level] - 0.001f, pace[level] + Time.deltaTime);
                    }
                }
            }
            // Polling for launches must leave the counts that get characters unchanged.
            Assert.Equal(withCharacter[0], withCharacter[1]);
            if (level < 4)
            {
                // Levels 0 to 3 give exactly one character, at an offset from 2 to 8.
                Assert.InRange(Assert.Single(withCharacter[0]), 2, 8);
            }
            else
            {
                // The second recorded n is the period. With 13, characters must fall at 0, 13, 26
                // and 39, which is 39 / 13 + 1 = 4 entries.
                int every = withCharacter[0][1];
                Assert.InRange(every, 8, 19);
                Assert.Equal(Enumerable.Range(0, 39 / every + 1).Select(i => i * every), withCharacter[0]);
            }
        }
        Assert.NotEmpty(Active("bomb(Clone)")); // bomb requests came in between
    }

    /// <summary>
    /// Slices three spinning fruits, checks how the halves spin, then checks which whole fruits
    /// cost a point.
    /// </summary>
    [Fact]
    public void Fruit_ScoresOnceAndOnlyAMissedWholeFruitCosts()
    {
        GameSliceManager m = Playing();
        m.enabled = false; // no launches of its own
        int[] rotations = { 90, -400, 600 }, halfSpins = { 720, -720, 900 };
        for (int i = 0; i < 3; i++)
        {
            GameObject fruit = Still(m, new Vector3(1.5f, 1f, 0f), rotations[i], 2);
            Engine.Run(0.5f);
            float sliced = fruit.transform.eulerAngles.z + rotations[i] * Time.deltaTime; // as the tap's frame slices it
            Engine.Tap(fruit);
            Engine.Tap(fruit); // the spot now holds the halves
            // The score reaches 2, 4 and 6, so the second tap on each spot scored nothing.
            Assert.Equal(2 * (i + 1), Score(m));
            List<GameObject> halves = Active("fruit(Clone)");
            Assert.Equal(2, halves.Count);
            float[] before = halves.Select(h => h.transform.eulerAngles.z).ToArray();
            foreach (float z in before) // they start at the fruit's angle and have spun three frames
                Assert.Equal(0f, ((z - sliced - 3 * halfSpins[i] * Time.deltaTime) % 360 + 540) % 360 - 180, 1);
            Engine.Step();
            for (int h = 0; h < 2; h++)
                Assert.Equal(halfSpins[i] * Time.deltaTime, ((halves[h].transform.eulerAngles.z - before[h]) % 360 + 540) % 360 - 180, 1);
            // The halves disappear without changing the score.
            Engine.Run(1.5f);
            Assert.Empty(Active("fruit(Clone)"));
            Assert.Equal(2 * (i + 1), Score(m));
        }
        GameObject side = Still(m, new Vector3(3.2f, 1f, 0f), 90, 2); // a reused fruit outside the band gets its grace second
        Engine.Step();
        Assert.True(side.activeInHierarchy);
        // When the grace second ends the side fruit is removed and costs a point, taking the score
        // from 6 to 5.
        Engine.Run(1f);
        Assert.False(side.activeInHierarchy);
        Assert.Equal(5, Score(m));
        // A whole fruit placed at y -0.5 costs one point on the next step.
        Still(m, new Vector3(1.5f, -0.5f, 0f), 90, 2);
        Engine.Step();
        Assert.Equal(4, Score(m));
        // Six more would take 4 down to -2, but the score stops at 0.
        for (int i = 0; i < 6; i++) Still(m, new Vector3(0.5f + i * 0.3f, -0.5f, 0f), 90, 2);
        Engine.Step();
        Assert.Equal(0, Score(m));
    }

    /// <summary>
    /// Each character scores its table's gains per tap, and the last tap adds the ten-point
    /// knockout bonus.
    /// </summary>
    [Fact]
    public void Characters_ScoreFromTheirTablesThenKnockOutBonus()
    {
        GameSliceManager m = Playing();
        m.enabled = false;
        GameObject arrow = Play.Find("directArrow");
        string[] names = { "pipi(Clone)", "putty(Clone)", "el(Clone)" };
        int[][] gains = { new[] { 2, 2, 3, 3, 4 + 10 }, new[] { 3, 3, 4, 4, 5 + 10 }, new[] { 2, 2, 3, 3, 4, 4, 5 + 10 } };
        for (int id = 0; id < 3; id++)
        {
            m.createCharacter(Scenes.Make("spot", new Vector3(1f, 1.5f, 0f)).transform, id);
            GameObject ch = Assert.Single(Active(names[id]));
            Engine.Step();
            // The arrow sits just above and in front of the first character; for the others it
            // stays at (1, 2.5, 0).
            Assert.Equal(id == 0 ? ch.transform.position + new Vector3(0f, 0.25f, -0.1f) : new Vector3(1f, 2.5f, 0f), arrow.transform.position);
            List<int> got = new List<int>();
            foreach (int gain in gains[id])
            {
                int before = Score(m);
                Engine.Tap(ch);
                got.Add(Score(m) - before);
                Engine.Run(0.2f);
            }
            // The tables run five taps for the first two characters and seven for the third.
            Assert.Equal(gains[id], got);
            Engine.Run(2f);
            Assert.Empty(Active(names[id])); // knocked away
        }
    }

    /// <summary>
    /// For each category, checks the name count, the clips played by id, the throw past the end,
    /// and the category's sprite name.
    /// </summary>
    [Fact]
    public void Names_MatchTheSoundListsAndCategorySprites()
    {
        Play.Scene("sceneslice");
        SoundSliceManager sound = Play.Find("GameSlice").GetComponent<SoundSliceManager>();
        int[] counts = { 18, 20, 11, 11, 20, 26 };
        for (int c = 0; c < Def.CATEGORY_NUM; c++)
        {
            Assert.Equal(counts[c], Names.getNameNum(c));
            string[] names = Enumerable.Range(0, counts[c]).Select(id => Names.getName(c, id, Fruit.NORMAL)).ToArray();
            for (int id = 0; id < counts[c]; id++) sound.playSound(c, id);
            // Only the last counts[c] clips are compared, because earlier categories' clips stay
            // in the played list.
            Assert.Equal(names, sound.audioSource.played.Skip(sound.audioSource.played.Count - counts[c]).Select(a => a.name));
            // An id equal to the count is one past the end and throws.
            Assert.Throws<System.IndexOutOfRangeException>(() => sound.playSound(c, counts[c]));
            Assert.Contains(Def.CATEGORY_SPRITE_NAME[c], names);
        }
        sound.playSound(SoundSliceManager.SOUND_CLEAR);
        Assert.Equal("d02_05_clear_kr", sound.audioSource.played.Last().name);
    }

    /// <summary>
    /// A game that scores one point against a best of 5 keeps the best, and retry then resets the
    /// game.
    /// </summary>
    [Fact]
    public void GameEnd_KeepsAnUnbeatenBestAndRetryResets()
    {
        GameSliceManager m = Playing();
        Def.setBestScore(5);
        Engine.Run(3.5f);
        // 3.5 seconds of play gives one launch.
        Assert.Equal(1, m.count);
        Engine.Tap(Active("fruit(Clone)").Single());
        m.createCharacter(Scenes.Make("spot", new Vector3(1f, 1.5f, 0f)).transform, CharacterController.PIPI);
        m.createBomb(new Vector3(2.5f, 1.5f, 0f), 0, Vector3.zero);
        Engine.Step();
        Engine.Tap(Active("bomb(Clone)").Single());
        Assert.Equal(1, Score(m));
        Assert.Equal(5, Def.getBestScore());
        // Ending on the bomb removes the fruit, the bomb and the character.
        Assert.Empty(Active("fruit(Clone)").Concat(Active("bomb(Clone)")).Concat(Active("pipi(Clone)")));

        Engine.Run(1.3f);
        Engine.Tap(Play.Find("retry"));
        Engine.Step();
        Assert.Equal(0, Score(m));
        // Retry sets both the score and the launch count back to zero.
        Assert.Equal(0, m.count);
        Engine.Run(2.1f);
        m.createCharacter(Scenes.Make("spot", new Vector3(1f, 1.5f, 0f)).transform, CharacterController.PIPI);
        Engine.Step();
        Assert.Equal(Active("pipi(Clone)").Single().transform.position.x, Play.Find("directArrow").transform.position.x); // a new game's first character
        m.createBomb(new Vector3(3.2f, 1.5f, 0f), 0, Vector3.zero); // the reused bomb gets its grace second outside the band
        Engine.Step();
        Assert.Single(Active("bomb(Clone)"));
    }
}
