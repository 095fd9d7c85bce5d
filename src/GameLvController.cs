/*
 * Decides how each launched fruit starts and how often fruits and bombs appear, by difficulty
 * level. GameLvController holds one GameLv per level, and startInfo resets them all at round
 * start. getFruitInfo picks a level by comparing the manager's count with LEVEL_COUNT, then asks
 * that level for a FruitInfo. availableFruit, polled with the frame time, reports when the level's
 * interval has passed and sometimes launches a bomb. Each level class picks a start point from the
 * shared startPosits table, a launch push toward the play area, a spin, a random sprite id, a
 * score and, on one counted fruit or more, a character.
 */
using UnityEngine;

public abstract class GameLv {

    /// <summary>
    /// Thirteen launch points. Indices 0 to 2 are the left edge at x 0, heights 0, 0.6 and 1.2;
    /// indices 3 to 9 run along the bottom from x 0.6 to 2.4 in steps of 0.3; indices 10 to 12 are
    /// the right edge at x 3 at the same heights. Index 6 (x 1.5) is the centre that Length / 2
    /// gives. The constants below are compile-time values, so using them here before their
    /// declaration is fine.
    /// </summary>
    public static Vector3[] startPosits = new Vector3[]{
        new Vector3(0,0,0),
        new Vector3(0,startY + startGap * 2,0),
        new Vector3(0,startY + startGap * 4,0),

        new Vector3(startX,0,0),
        new Vector3(startX + startGap,0,0),
        new Vector3(startX + startGap * 2,0,0),
        new Vector3(startX + startGap * 3,0,0),
        new Vector3(startX + startGap * 4,0,0),
        new Vector3(startX + startGap * 5,0,0),
        new Vector3(startX + startGap * 6,0,0),

        new Vector3(3f,0,0),
        new Vector3(3f,startY + startGap * 2,0),
        new Vector3(3f,startY + startGap * 4,0),
    };

    public const float startGap = 0.3f;
    public const float startX = 0.6f;
    public const float startY = 0.0f;

    /// <summary>
    /// score is the manager's count for a normal fruit. A negative value, used for bombs, skips the
    /// character counter, so bombs neither use up nor receive the character slot.
    /// </summary>
    public abstract FruitInfo getFruitInfo(int score);
    /// <summary>
    /// Resets the per-round character counter; it must run before a round's first getFruitInfo.
    /// </summary>
    public abstract void startInfo();
}

public class GameLv1 : GameLv {
    private const string className = "GameLv1";

    /// <summary>
    /// Counted fruits handed out by this level since startInfo; only calls with score &gt;= 0
    /// advance it.
    /// </summary>
    int count;

    int COUNT_MAX = 9;
    /// <summary>
    /// startInfo redraws chCount from 2 to 8, since the upper bound COUNT_MAX is excluded.
    /// </summary>
    int chCount = 2;

    int category;

    public GameLv1() {
        category = Def.getCategory();
    }

    public override void startInfo() {
        chCount = Random.Range(2, COUNT_MAX);
        count = 0;
    }

    public override FruitInfo getFruitInfo(int score)
    {

		// Only bottom points 3 to 6 are used. With mid 13 / 2 = 6, the centre gets a sideways push
		// of -1 to 1 and points 3 to 5, left of centre, get 1 to 2 to the right. Upward speed is 5
		// to 8 in every case.
		int randInt = Random.Range(3,7);
        Vector3 tmpPower;
        int mid = startPosits.Length / 2;
        if (randInt == mid) {
            tmpPower = new Vector3(Random.Range(-1f, 1f), Random.Range(5f, 8f), 0);
        } else if (randInt > mid) {
            tmpPower = new Vector3(Random.Range(-2f, -1f), Random.Range(5f, 8f), 0);
        } else {
            tmpPower = new Vector3(Random.Range(1f, 2f), Random.Range(5f, 8f), 0);
        }

        // Spin is -360 to -91 or 90 to 359 degrees per second with either sign equally likely, so
        // its size is never below 90.
        int tmpRot = Random.Range(0, 2) == 0 ? Random.Range(-360, -90) : Random.Range(90, 360);

		// Sprite id runs from 0 to getNameNum - 1 for the category; type is always NORMAL, so the
		// fruit can be hit.
		FruitInfo info = new FruitInfo (category, startPosits [randInt], Random.Range (0, Names.getNameNum (category)), Fruit.NORMAL, tmpRot, tmpPower);

        Util.print(className , "count:" + count + ":chCount:" + chCount);
        if (score >= 0) {
            
            // Only the counted fruit with count equal to chCount gets a character id from 0 to NUM
            // - 1. For example, chCount 4 gives it to the fifth counted fruit. Since count only
            // rises afterwards, no later fruit in the round gets one.
            if (count == chCount) {
                info.ChID = Random.Range(0, CharacterController.NUM);
            } else {
                info.ChID = -1;
            }
            count++;
        }

        return info;
    }
}

public class GameLv2 : GameLv {

    private const string className = "GameLv2";

    int count;

    int category;

    int COUNT_MAX = 9;
    int chCount = 2;


    public GameLv2() {
        category = Def.getCategory();
    }

    public override void startInfo() {
        chCount = Random.Range(2, COUNT_MAX);
        count = 0;
    }

    public override FruitInfo getFruitInfo(int score) {

        // Points 3 to 12 are used. Bottom points left of centre push right by 1 to 2, the centre
        // -1 to 1, and points 7 to 9 left by 1 to 2. The right edge points 10 to 12 push left
        // harder with less lift the higher they start, so one from height 1.2 flies nearly
        // sideways with lift 0.5 to 1.
        int randInt = Random.Range(3, startPosits.Length);
        Vector3 tmpPower = new Vector3(0,0,0);

        // Faster spin than level 1: -540 to -181 or 180 to 539.
        int tmpRot = Random.Range(0, 2) == 0 ? Random.Range(-540, -180) : Random.Range(180, 540);

        int mid = startPosits.Length / 2;

        float getX = 0;
        float getY = 0;

        if (randInt == mid) {

            getX = Random.Range(-1f, 1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt < mid) {

            getX = Random.Range(1f, 2f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt > mid && randInt < 10) {

            getX = Random.Range(-2f, -1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else {
            switch (randInt) 
            {

            case 10 :
				getX = Random.Range(-6f, -1f);
				getY = Random.Range(5f, 8f);

				tmpPower = new Vector3(getX, getY, 0);
                break;

            case 11 :
				getX = Random.Range(-5.5f, -1f);
				getY = Random.Range(1f, 5f);

				tmpPower = new Vector3(getX, getY, 0);
                break;

            case 12 :
				getX = Random.Range(-5f, -1f);
				getY = Random.Range(0.5f, 1f);

				tmpPower = new Vector3(getX, getY, 0);
                break;
            }

        }

        FruitInfo info = new FruitInfo(category, startPosits[randInt], Random.Range(0, Names.getNameNum(category)), Fruit.NORMAL, tmpRot, tmpPower);
        // Score carried by the FruitInfo is 2 here instead of the default 1.
        info.Score = 2;

        if (score >= 0) {
            Util.print(className, "count:" + count + ":chCount:" + chCount);
            // Same single character slot as GameLv1.
            if ((count) == chCount) {
                info.ChID = Random.Range(0, CharacterController.NUM);
            } else {
                info.ChID = -1;
            }

            count++;
        }

        return info;
    }
}

public class GameLv3 : GameLv {

    private const string className = "GameLv3";

    int count;

    int category;

    int COUNT_MAX = 9;
    int chCount = 2;

    public GameLv3() {
        category = Def.getCategory();
    }

    public override void startInfo() {
        chCount = Random.Range(2, COUNT_MAX);
        count = 0;
    }

    public override FruitInfo getFruitInfo(int score) {

        // All 13 points are used; left edge points 0 to 2 mirror the right edge with rightward
        // pushes, so fruit can enter from both sides.
        int randInt = Random.Range(0, startPosits.Length);
        Vector3 tmpPower = new Vector3(0, 0, 0);

        // Spin here is always positive, 180 to 539.
        int tmpRot = Random.Range(180, 540);

        int mid = startPosits.Length / 2;
        float getX = 0;
        float getY = 0;

		// Edge points are tested first, because indices 0 to 2 are also below mid and would
		// otherwise get the bottom-row push.
		if (randInt < 3) {
			switch (randInt) {
			case 0:
			
				getX = Random.Range(1f, 6f);
				getY = Random.Range(5f, 8f);

				tmpPower = new Vector3(getX, getY, 0);
				break;

			case 1:

				getX = Random.Range(1f, 5.5f);
				getY = Random.Range(1f, 5f);

				tmpPower = new Vector3(getX, getY, 0);

				break;

			case 2:

				getX =Random.Range(1f, 5f);
				getY = Random.Range(0.5f, 1f);

				tmpPower = new Vector3(getX, getY, 0);
				break;
			}
		} else if (randInt == mid) {

            getX = Random.Range(-1f, 1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt < mid) {

            getX = Random.Range(1f, 2f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt > mid && randInt < 10) {

            getX = Random.Range(-2f, -1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else {
            switch (randInt) 
            {

            case 10 :
                getX = Random.Range(-6f, -1f);
                getY = Random.Range(5f, 8f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 11 :
                getX = Random.Range(-5.5f, -1f);
                getY = Random.Range(1f, 5f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 12 :
                getX = Random.Range(-5f, -1f);
                getY = Random.Range(0.5f, 1f);

                tmpPower = new Vector3(getX, getY, 0);
                break;
            }

        }

        FruitInfo info = new FruitInfo(category, startPosits[randInt], Random.Range(0, Names.getNameNum(category)), Fruit.NORMAL, tmpRot, tmpPower);
        // Fruits at this level carry a score of 3.
        info.Score = 3;

        if (score >= 0) {
            Util.print(className, "count:" + count + ":chCount:" + chCount);
            if ((count) == chCount) {
                info.ChID = Random.Range(0, CharacterController.NUM);
            } else {
                info.ChID = -1;
            }

            count++;
        }

        return info;
    }

}

/// <summary>
/// Same launch rules as GameLv3, but with a score of 2 instead of 3.
/// </summary>
public class GameLv4 : GameLv {

    private const string className = "GameLv4";

    int count;

    int category;

    int COUNT_MAX = 9;
    int chCount = 2;

    public GameLv4() {
        category = Def.getCategory();
    }

    public override void startInfo() {
        chCount = Random.Range(2, COUNT_MAX);
        count = 0;
    }

    public override FruitInfo getFruitInfo(int score) {

        int randInt = Random.Range(0, startPosits.Length);
        Vector3 tmpPower = new Vector3(0, 0, 0);

        int tmpRot = Random.Range(180, 540);

        int mid = startPosits.Length / 2;
        float getX = 0;
        float getY = 0;

        if (randInt < 3) {
            switch (randInt) {
            case 0:

                getX = Random.Range(1f, 6f);
                getY = Random.Range(5f, 8f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 1:

                getX = Random.Range(1f, 5.5f);
                getY = Random.Range(1f, 5f);

                tmpPower = new Vector3(getX, getY, 0);

                break;

            case 2:

                getX = Random.Range(1f, 5f);
                getY = Random.Range(0.5f, 1f);

                tmpPower = new Vector3(getX, getY, 0);
                break;
            }
        } else if (randInt == mid) {

            getX = Random.Range(-1f, 1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt < mid) {

            getX = Random.Range(1f, 2f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt > mid && randInt < 10) {

            getX = Random.Range(-2f, -1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else {
            switch (randInt) 
            {

            case 10 :
                getX = Random.Range(-6f, -1f);
                getY = Random.Range(5f, 8f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 11 :
                getX = Random.Range(-5.5f, -1f);
                getY = Random.Range(1f, 5f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 12 :
                getX = Random.Range(-5f, -1f);
                getY = Random.Range(0.5f, 1f);

                tmpPower = new Vector3(getX, getY, 0);
                break;
            }

        }

        FruitInfo info = new FruitInfo(category, startPosits[randInt], Random.Range(0, Names.getNameNum(category)), Fruit.NORMAL, tmpRot, tmpPower);
        info.Score = 2;

        if (score >= 0) {
            Util.print(className, "count:" + count + ":chCount:" + chCount);
            if ((count) == chCount) {
                info.ChID = Random.Range(0, CharacterController.NUM);
            } else {
                info.ChID = -1;
            }

            count++;
        }

        return info;
    }

}

/// <summary>
/// Same launch rules as GameLv3 with the default score of 1, but characters repeat through the
/// round.
/// </summary>
public class GameLv5 : GameLv {

    private const string className = "GameLv5";

    int count;

    int category;

    /// <summary>
    /// startInfo redraws chCount from 8 to 19, so the modulo below never divides by zero.
    /// </summary>
    int COUNT_MAX = 20;
    int chCount = 10;

    public GameLv5() {
        category = Def.getCategory();
    }

    public override void startInfo() {
        chCount = Random.Range(8, COUNT_MAX);
        count = 0;
    }

    public override FruitInfo getFruitInfo(int score) {

        int randInt = Random.Range(0, startPosits.Length);
        Vector3 tmpPower = new Vector3(0, 0, 0);

        int tmpRot = Random.Range(180, 540);

        int mid = startPosits.Length / 2;
        float getX = 0;
        float getY = 0;

        if (randInt < 3) {
            switch (randInt) {
            case 0:

                getX = Random.Range(1f, 6f);
                getY = Random.Range(5f, 8f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 1:

                getX = Random.Range(1f, 5.5f);
                getY = Random.Range(1f, 5f);

                tmpPower = new Vector3(getX, getY, 0);

                break;

            case 2:

                getX = Random.Range(1f, 5f);
                getY = Random.Range(0.5f, 1f);

                tmpPower = new Vector3(getX, getY, 0);
                break;
            }
        } else if (randInt == mid) {

            getX = Random.Range(-1f, 1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt < mid) {

            getX = Random.Range(1f, 2f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else if (randInt > mid && randInt < 10) {

            getX = Random.Range(-2f, -1f);
            getY = Random.Range(5f, 8f);

            tmpPower = new Vector3(getX, getY, 0);

        } else {
            switch (randInt) 
            {

            case 10 :
                getX = Random.Range(-6f, -1f);
                getY = Random.Range(5f, 8f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 11 :
                getX = Random.Range(-5.5f, -1f);
                getY = Random.Range(1f, 5f);

                tmpPower = new Vector3(getX, getY, 0);
                break;

            case 12 :
                getX = Random.Range(-5f, -1f);
                getY = Random.Range(0.5f, 1f);

                tmpPower = new Vector3(getX, getY, 0);
                break;
            }

        }

        FruitInfo info = new FruitInfo(category, startPosits[randInt], Random.Range(0, Names.getNameNum(category)), Fruit.NORMAL, tmpRot, tmpPower);

        if (score >= 0) {
            Util.print(className, "count:" + count + ":chCount:" + chCount);
            // The modulo makes characters recur. Count 0, the first counted fruit, always gets
            // one, then every chCount-th after it; with chCount 8 that is counts 0, 8, 16 and so
            // on.
            if ((count % chCount) == 0) {
                info.ChID = Random.Range(0, CharacterController.NUM);
            } else {
                info.ChID = -1;
            }
            count++;
        }
        return info;
    }
}

public class GameLvController
{
	/// <summary>
	/// Level indices into gameLvs and LEVEL_TIME.
	/// </summary>
	public const int LEVEL_1 = 0;
	public const int LEVEL_2 = 1;
	public const int LEVEL_3 = 2;
	public const int LEVEL_4 = 3;
	public const int LEVEL_5 = 4;
	
	/// <summary>
	/// Counts at which each level starts: 0, 10, 20, 30 and 40.
	/// </summary>
	public static int[] LEVEL_COUNT = {LEVEL_1,LEVEL_2 * 10,LEVEL_3 * 10,LEVEL_4 * 10,LEVEL_5 * 10 };
	
	/// <summary>
	/// Seconds between launches per level, falling from 3 at the first level to 1.5 at the last.
	/// </summary>
	private static float[] LEVEL_TIME = {3,2.5f,2,1.8f,1.5f};
	
	private const int GAME_LV_NUMS = 5;
	
	private GameSliceManager manager;
	
	/// <summary>
	/// Seconds accumulated since the last launch.
	/// </summary>
	private float fruitTime;
	
	private float fruitTimeLength = 2.0f;
	
	/// <summary>
	/// Current level index, set by getFruitInfo and startInfo and read by availableFruit and
	/// getLevel.
	/// </summary>
	private int level;
	
	private GameLv[] gameLvs = new GameLv[GAME_LV_NUMS];

    /// <summary>
    /// Levels are created in order, so gameLvs[i] lines up with LEVEL_i and with both tables above.
    /// </summary>
    public GameLvController(GameSliceManager gameManager) {
        this.manager = gameManager;

        this.gameLvs[0] = new GameLv1();
        this.gameLvs[1] = new GameLv2();
        this.gameLvs[2] = new GameLv3();
        this.gameLvs[3] = new GameLv4();
        this.gameLvs[4] = new GameLv5();

    }
	
	/// <summary>
	/// At round start each level gets a new character slot and count 0, and play returns to the
	/// first level.
	/// </summary>
	public void startInfo() {
        for (int i = 0; i < gameLvs.Length; i++) {
			gameLvs[i].startInfo();
		}

        level = 0;
    }
	
	public FruitInfo getFruitInfo() {

        level = 0;
        // Scans from the highest threshold down and keeps the first one the manager's count
        // reaches; index 0 is never tested and is the fallback. With count 25, thresholds 40 and
        // 30 fail and 20 passes, so level is 2 and GameLv3 supplies the fruit. The count is also
        // passed on as score, so a negative count would skip the character counter.
        for (int i = LEVEL_COUNT.Length - 1; i > 0;i-- ) {
            
            if (LEVEL_COUNT[i] <= manager.count) {
                level = i;
                break;
            }
        }
		return gameLvs[level].getFruitInfo(manager.count);
	}
	
	/// <summary>
	/// Each call adds Time.deltaTime. Once the current level's interval is reached, the timer is
	/// reset to 0 and the method returns true for the caller to launch a fruit. Any time past the
	/// interval is dropped: at level index 2 (2 s), a total of 2.03 s restarts from 0, not 0.03.
	/// The level used is the one left by the last getFruitInfo or startInfo.
	/// </summary>
	public bool availableFruit(int score) {

        fruitTimeLength = LEVEL_TIME[level];

        fruitTime = fruitTime + Time.deltaTime;
		
		if(fruitTime >= fruitTimeLength){
			fruitTime = 0;

            // With one chance in three, a bomb is launched as well, taking a fresh launch
            // position, spin and power from the current level. The -1 keeps the bomb out of the
            // character count.
            if (Random.Range(0, 3) == 0) {
                startBomb(gameLvs[level].getFruitInfo(-1));
            }
            
            return true;
		}
		
		return false;
	}
    /// <summary>
    /// Level index from the latest getFruitInfo or startInfo.
    /// </summary>
    public int getLevel() {
        return level;
    }

    /// <summary>
    /// Only the position, spin and power reach the manager; a null info launches nothing.
    /// </summary>
    public void startBomb(FruitInfo info) {

        if (info != null) {
            manager.createBomb(info.Posit, info.Rotation, info.Power);
        }
    }
}
