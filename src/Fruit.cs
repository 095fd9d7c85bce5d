/*
 * Drives one fruit object that is launched, flies in an arc, can be tapped or clicked, and is
 * removed when it leaves the play area. A spawner readies a pooled object with a setInfo overload
 * and ActiveFruit. FixedUpdate then moves it through move(), and Update raycasts input into
 * checkHit. A whole fruit that is hit plays sounds, spawns a score label, a particle, two halves
 * and possibly a character, then adds its score; a whole fruit that escapes costs a point.
 * FruitInfo is the plain record the level classes fill to describe one launch.
 */
using UnityEngine;
using System.Collections;

public class Fruit : MonoBehaviour
{
    private const string className = "Fruit";

    /// <summary>
    /// NORMAL is a whole fruit that can be hit and scored. RIGHT and LEFT are the two halves made
    /// on a hit: iTween moves them, and they never score or cost points.
    /// </summary>
    public const int NORMAL = 0;   //0:通常
    public const int RIGHT  = 1;   //1:右移動
    public const int LEFT   = 2;   //2:左移動

    //ガイドライン
    private const float guideLineY  = -0.1f;   //ガイドラインのY位置
    /// <summary>
    /// Horizontal play band from x 0 to 3, matching the left and right edge columns of
    /// GameLv.startPosits. Outside it a fruit is removed once its grace period is over.
    /// </summary>
    private const float guideLineX_R = 3f;
    private const float guideLineX_L = 0f;

    private const int STEP_LEFT = 0;
    private const int STEP_RIGHT = 1;

    /// <summary>
    /// Grace period in seconds after activation during which the horizontal band is not checked, so
    /// a fruit outside it is kept for its first second.
    /// </summary>
    private const float startTimeMax = 1f;

    /// <summary>
    /// Offset added to the fruit position for the burst particle, moving it 0.1 along negative z.
    /// </summary>
    private Vector3 addPositParticle = new Vector3(0, 0, -0.1f);

    /// <summary>
    /// Spin rate in degrees per second; move() multiplies it by the step time, and checkHit scales
    /// it for the halves.
    /// </summary>
    private int rotateValue = 90;

    /// <summary>
    /// Launch velocity in units per second for whole fruits; move() decays and regrows it each
    /// physics step to form the arc.
    /// </summary>
    private Vector3 powerValue = new Vector3(0, 0, 0);

    private int category;   //  果物カテゴリ
    private int fruitType;  //  果物タイプ(0:通常、1:右移動、2:左移動)
    private int fruitID;    //  果物ID

    private bool playFlag;
    /// <summary>
    /// Reused output slot for both raycasts in Update.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// Character to spawn when this fruit is hit; -1 means none.
    /// </summary>
    private int chID = -1;

    //音管理クラス
    private SoundSliceManager soundManager;
    private GameSliceManager  gameManager;

    /// <summary>
    /// Indexed by category in Start and setInfo, so it must hold an entry for every category in
    /// use.
    /// </summary>
    public tk2dSpriteCollectionData[] categoryData;   // カテゴリごとの画像

    private int moveStep;    //移動管理変数

    private tk2dSprite spriteFruit;

    //効果
    public GameObject scoreEffect;

    /// <summary>
    /// Time of the last activation; move() measures the grace period from it.
    /// </summary>
    private float startTime;

    /// <summary>
    /// Points passed to plusScore and shown by the score label on a hit.
    /// </summary>
    private int fruitScore;
    public int FruitScore {
        get { return fruitScore; }
        set { fruitScore = value; }
    }

    public int ChID {
        get { return chID; }
        set { chID = value; }
    }

    /// <summary>
    /// Prepares a pooled fruit: position, id and type, then the sprite named from category, id and
    /// type inside that category's collection. Halves start their iTween sideways hop here, while
    /// whole fruits wait for move(). The category parameter, not the field set in Start, picks the
    /// collection.
    /// </summary>
    public void setInfo(int category, Vector3 posit, int ID, int TYPE) {

        transform.position = posit;

        fruitID   = ID;
        fruitType = TYPE;

        //スプライトを動的に変更する為に、現在付いているスプライトを取得しておく
        spriteFruit  = GetComponent<tk2dSprite>();

        //スプライトコレクション設定(果物のカテゴリごと)
        spriteFruit.Collection = categoryData[category];

        Util.print(className, "name is::" + Names.getName(category, ID, TYPE));

        //スプライト設定(カテゴリ,ID,TYPEで名前を作成して、対象のスプライトに設定する)
        spriteFruit.spriteId = spriteFruit.GetSpriteIdByName(Names.getName(category, ID, TYPE));

        //果物を左移動に指定されていたら
        if (fruitType == LEFT) {
            moveLeft();

            //果物を右移動に指定されていたら
        } else if (fruitType == RIGHT) {
            moveRight();
        }
    }

    /// <summary>
    /// Rotation and power are stored before delegating; the four-argument overloads leave
    /// rotateValue and powerValue as they were on this pooled object.
    /// </summary>
    public void setInfo(int category, Vector3 posit, int ID, int TYPE, int rotation, Vector3 power) {
        rotateValue = rotation;
        powerValue = power;
        setInfo(category, posit, ID, TYPE);
    }

    /// <summary>
    /// Copies the source rotation first, so a half starts at the angle of the fruit it came from.
    /// </summary>
    public void setInfo(int category, Transform trans, int ID, int TYPE) {

        transform.rotation = trans.rotation;
        setInfo(category, trans.position, ID, TYPE);
    }

    public void setInfo(int category, Transform trans, int ID, int TYPE, int rotation, Vector3 power) {

        rotateValue = rotation;
        powerValue = power;
        transform.rotation = trans.rotation;
        setInfo(category, trans.position, ID, TYPE);
    }

        //アクティブ化
    public void ActiveFruit(Vector3 posit) {

        // Objects are reused rather than created again, so the hit guard and the grace period start
        // are reset each time the fruit is reactivated.
        transform.gameObject.SetActiveRecursively(true) ;
        playFlag = false;
        startTime = Time.time;
    }

	//アクティブ化
	public void ActiveFruit(Transform trans) {

		ActiveFruit (trans.position);
	}

    //非アクティブ化
    public void EnactiveFruit() {
        // Deactivating the object and its children stops its Update and FixedUpdate until
        // ActiveFruit runs again.
        transform.gameObject.SetActiveRecursively(false);

        //回転なしの状態に回転値を初期化
        transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Caches the sprite and both managers, found on the object named GameSlice; Update and move()
    /// rely on gameManager, so that object must exist when this fruit starts.
    /// </summary>
    void Start() {

        //果物カテゴリ取得
        category = Def.getCategory();

        //スプライト管理クラス取得
        spriteFruit = GetComponent<tk2dSprite>();

        //スプライトコレクション取得(果物のカテゴリごと)
        spriteFruit.Collection = categoryData[category];

        // Grace period start for move(). ActiveFruit sets it again for each launch.
        startTime = Time.time;

        playFlag = false;

        //音管理コンポーネントを探しだす(名前で取得)
        soundManager = GameObject.Find("GameSlice").gameObject.GetComponent<SoundSliceManager>();
        gameManager = GameObject.Find("GameSlice").gameObject.GetComponent<GameSliceManager>();
    }


    // Update is called once per frame
    void Update() {
		
		// Input is ignored unless the manager reports game state 1.
		if (gameManager.getGameState() != 1) {
			return;
		}

        // Only the first touch is tested. Every fruit casts its own ray up to 100 units, and
        // checkHit discards hits on other objects.
        if (Input.touchCount > 0) {
            Touch t = Input.GetTouch(0);

            Ray ray = Camera.main.ScreenPointToRay(t.position);
            if (Physics.Raycast(ray, out hit, 100)) {
                checkHit(hit);
            }
        }

        // Mouse clicks are read off Android and iOS. If a touch and a click both hit in one frame,
        // playFlag stops the second one from scoring again.
        if (Application.platform != RuntimePlatform.Android &&
            Application.platform != RuntimePlatform.IPhonePlayer &&
            Input.GetMouseButtonDown(0)) {

            // マウスの位置からTouch可能なObjectがあるかどうかをチェック
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 100)) {
                checkHit(hit);
            }
        }

    }

    void FixedUpdate() {
        // Time.deltaTime read inside FixedUpdate is the fixed step length, so move() advances by
        // physics steps.
        move();
    }

    /// <summary>
    /// A fruit keeps moving while it is at or above guideLineY and is either inside the x band or
    /// within its grace period. Otherwise it is removed, and a whole fruit also calls minusScore.
    /// </summary>
    private void move() {

        //設定座標以内だったら移動
        if (transform.position.y >= guideLineY) {

            if ((transform.position.x >= guideLineX_L && transform.position.x <= guideLineX_R) || (Time.time - startTime) < startTimeMax) {
                // Halves only spin here; their position comes from the iTween hop and drop started
                // in setInfo.
                if (fruitType == RIGHT)
                {
                    transform.Rotate(0, 0, rotateValue * Time.deltaTime);
                }
                else if (fruitType == LEFT)
                {
                    transform.Rotate(0, 0, rotateValue * Time.deltaTime);
                }
                else
                {
                    Vector3 tmpPosit;

                    // Rising: the step uses the current velocity, then x shrinks 5% and y 10%.
                    // These are per step, not per second, so the arc depends on the physics step
                    // rate. Once y is 0.01 or less it is negated and the fall begins; from y 8, 8
                    // × 0.9^64 ≈ 0.0094, so that takes 64 steps.
                    if (powerValue.y > 0)
                    {
                        tmpPosit = powerValue * Time.deltaTime;

                        if (powerValue.y > 0.01f)
                        {
                            powerValue = new Vector3(powerValue.x * 0.95f, powerValue.y * 0.9f, powerValue.z);
                        }
                        else
                        {
                            powerValue = new Vector3(powerValue.x, -powerValue.y, powerValue.z);
                        }
                    }
                    else
                    {
                        // Falling: y is negative, so multiplying by 1.1 each step speeds the drop
                        // while x grows 5%. A y of exactly 0 also lands here and stays 0.
                        tmpPosit = powerValue * Time.deltaTime;
                        powerValue = new Vector3(powerValue.x * 1.05f, powerValue.y * 1.1f, powerValue.z);
                    }

                    transform.position += tmpPosit;
                    transform.Rotate(0, 0, rotateValue * Time.deltaTime);
                }

            } else {
                if (fruitType == NORMAL) {
                    //機能的には一緒だが、見ている人のわかり安さのマジックナンバーを
                    //使わないようにしている
                    gameManager.minusScore();
                }
                destroy();
            }
        }
        // 果物がガイドラインを越えたので発射された果物を削除する
        else {
            // Below the guide line a whole fruit that was never hit costs a point; halves just go
            // back to the pool.
            if (fruitType == NORMAL) {
                gameManager.minusScore();
            }
            destroy();
        }

    }

    //通常の動き
    private void moveNormal() {

    }

    //左移動
    private void moveLeft()
    {

        //左移動する
        iTween.MoveAdd(gameObject, iTween.Hash("x", -0.4, "y", Random.Range(guideLineY,guideLineY + 0.2f), "time", 0.2, "delay", 0, "onComplete", "moveComplete", "onCompleteParams", STEP_LEFT + ""));
    }

    //右移動
    private void moveRight()
    {
        //右移動する
        iTween.MoveAdd(gameObject, iTween.Hash("x", 0.4, "y", Random.Range(guideLineY, guideLineY + 0.2f), "time", 0.2, "delay", 0, "onComplete", "moveComplete", "onCompleteParams", STEP_RIGHT + ""));
    }

    //ヒット領域に当たったのかどうかを判定
    private void checkHit(RaycastHit hit) {

        Util.print(className, "checkHit()");

        // A hit counts only for a collider tagged fruit that is this object, on a fruit not yet
        // hit since activation, and only for a whole fruit, so halves under the pointer are
        // ignored.
        if (hit.collider.tag.Equals("fruit") && 
            hit.collider.gameObject.transform == gameObject.transform && 
            playFlag == false && 
            fruitType == NORMAL) {

            playFlag = true;
            // The integer Random.Range excludes its upper bound, so each of the three shoot
            // effects has an equal chance.
            switch (Random.Range(0, 3)) {

            case 0 :
                // 効果音
                soundManager.playEffect(SoundSliceManager.EFFECT_SHOOT_AB);
                break;

            case 1 :
                // 効果音
                soundManager.playEffect(SoundSliceManager.EFFECT_SHOOT_K);
                break;

            case 2 :
                // 効果音
                soundManager.playEffect(SoundSliceManager.EFFECT_SHOOT_SO);
                break;
            }

            // Then the fruit's own sound, chosen by category and id.
            soundManager.playSound(category, fruitID);

            // The label appears at the fruit and shows fruitScore; setInfo is skipped if the
            // prefab has no ScoreEffect.
            GameObject effect = (GameObject)Instantiate(scoreEffect, transform.position, Quaternion.identity);
            if (effect != null) {
                ScoreEffect scoreLabel = effect.GetComponent<ScoreEffect>();
                if (scoreLabel != null) {
                    scoreLabel.setInfo(fruitScore);
                }
            }

            // Halves spin 1.5 times as fast, raised in size to at least 720 with the sign kept.
            // For example, 200 becomes 300 and then 720; -500 becomes -750 and stays; 0 stays 0.
            int rot = (int)(rotateValue * 1.5f);

            if (rot > 0 && rot < 720) {
                rot = 720;
            } else if (rot < 0 && rot > -720) {
                rot = -720;
            }

            //爆発のエフェクトを蹴った果物のPositionに指定して、出す
            gameManager.createParticle(transform.position + addPositParticle);

            //果物を割って右半分の果物を生成
            gameManager.createFruitHalf(category, transform, fruitID, Fruit.RIGHT, rot);

            //果物を割って左半分の果物を生成
            gameManager.createFruitHalf(category, transform, fruitID, Fruit.LEFT, rot);

            // The fruit is removed after its halves have copied its position and angle. Its
            // position can still be read after deactivation, so a character spawns there.
            destroy();

            if (chID != -1) {
                gameManager.createCharacter(transform, chID);
            }

            //現在のスコアにプラスする
            gameManager.plusScore(fruitScore);
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, then plays a sound by id; it must run as a coroutine for the wait to
    /// happen.
    /// </summary>
    private IEnumerator playSound(int id) {
        yield return new WaitForSeconds(0.1f);
        soundManager.playSound(id);
    }

    //移動終了
    public void moveComplete(string index) {

        // iTween onComplete callback. index is the STEP value sent as a string in
        // onCompleteParams, so it must parse as an int.
        Util.print(className, "moveComplete()" + index);

        //移動に合わせて回転終了関数を管理する
        int step = int.Parse(index);   

        // Both directions end the same way: a one-second eased drop to y -0.3, below guideLineY,
        // where move() removes the half.
        switch (step) {
        case STEP_RIGHT:
            iTween.MoveTo(gameObject, iTween.Hash("y", -0.3f, "easeType", "easeInSine", "time", 1, "delay", 0));
            break;

        case STEP_LEFT:
            iTween.MoveTo(gameObject, iTween.Hash("y", -0.3f, "easeType", "easeInSine", "time", 1, "delay", 0));
            break;
        }
    }

    //回転終了（CallBack）
    public void rotateEnd() {
        // Clears the hit guard so checkHit accepts this fruit again.
        playFlag = false;
    }

    //のこった果物を土に戻す処理
    public void destroy()
    {
        //アニメーションを止める
        iTween.Stop(gameObject);

        //狙った果物を果物リストから削除する
        gameManager.deleteFruit(transform);

        // Tweens are stopped and the manager's list updated before deactivation, so no animation
        // keeps moving the object once it is pooled or reused.
        EnactiveFruit();
    }
}

/// <summary>
/// Launch description built by the GameLv classes: category, start position, sprite id, type, spin,
/// launch power, score and character. Score defaults to 1 and ChID to -1 (no character), and the
/// four-argument constructor leaves rotation and power at zero.
/// </summary>
public class FruitInfo {

    private int category;
    private Vector3 posit;
    private int id;
    private string name;
    private int type;

    private int rotation;

    private Vector3 power;

    private int score = 1;

    private int chID = -1;

    public FruitInfo() {
    }

    public FruitInfo(int category, Vector3 fruitPosit, int fruitId, int fruitType) {
        this.category = category;
        this.posit = fruitPosit;
        this.id = fruitId;
        this.type = fruitType;
    }

    public FruitInfo(int category, Vector3 fruitPosit, int fruitId, int fruitType, int fruitRotation, Vector3 fruitPower) {
        this.category = category;
        this.rotation = fruitRotation;
        this.power = fruitPower;
        this.posit = fruitPosit;
        this.id = fruitId;
        this.type = fruitType;
    }

    public int Category {
        get { return category; }
        set { category = value; }
    }

    public Vector3 Posit {
        get { return posit; }
        set { posit = value; }
    }

    public int Id {
        get { return id; }
        set { id = value; }
    }

    public string Name {
        get { return name; }
        set { name = value; }
    }

    public int Type {
        get { return type; }
        set { type = value; }
    }

    public int Rotation {
        get { return rotation; }
        set { rotation = value; }
    }

    public Vector3 Power {
        get { return power; }
        set { power = value; }
    }

    public int Score {
        get { return score; }
        set { score = value; }
    }


    public int ChID {
        get { return chID; }
        set { chID = value; }
    }
}
