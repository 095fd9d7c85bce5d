/*
 * Runs one round of the slice game. startGame resets the score and count and shows the start
 * popup, whose end call switches the state to play. Each Update then asks GameLvController whether
 * to launch a fruit. touchBomb ends the round: it puts everything away, saves a new best score and
 * shows the clear popup, whose end call starts the next round. Fruit, bombs and characters come
 * from pools filled by take and copy; an object counts as free whenever its GameObject is
 * inactive, so each object's own deactivation returns it to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The slice game on `GameSlice`: start popup, fruit launches by level, score, bomb ends the game.
/// Fruit, bombs and characters are pooled: an inactive one is free and is reused.
/// </summary>
public class GameSliceManager : MonoBehaviour
{
	private const string className = "GameSliceManager";

	public const int STATE_READY = 0;
	public const int STATE_PLAY = 1;
	public const int STATE_END = 2;

	// 무대 밖: 여기서 만든 캐릭터는 첫 FixedUpdate에 스스로 풀로 돌아간다
	private Vector3 outsidePosit = new Vector3(-5, -5, 0);

	public GameObject fruitPrefab;
	public GameObject bombPrefab;
	public GameObject particle;
	public GameObject bombParticle;
	public GameObject[] characterPrefabs;   // CharacterController.PIPI, PUTTY, EL 순서

	public tk2dTextMesh scoreText;
	public PopupStart popupStart;
	public PopupClear popupClear;
	public SlicePuttyController slicePutty;   // 없는 씬도 있다

	public int count;   // 이번 게임에 발사한 과일 수

	// 게임의 첫 캐릭터가 화살표를 가져간다
	public bool VisibleChArrow { get; set; }

	private int state = STATE_READY;
	private int score;

	private SoundSliceManager soundManager;
	private GameLvController lvController;

	private List<Fruit> fruits = new List<Fruit>();
	private List<Bomb> bombs = new List<Bomb>();
	/// <summary>
	/// There is one pool per character ID, indexed like characterPrefabs, which must hold
	/// CharacterController.NUM prefabs.
	/// </summary>
	private List<CharacterController>[] characters = new List<CharacterController>[CharacterController.NUM];

	void Start() {
		soundManager = GetComponent<SoundSliceManager>();
		lvController = new GameLvController(this);

		for (int i = 0; i < CharacterController.NUM; i++) {
			characters[i] = new List<CharacterController>();
			// One copy of each character is made at the start, off stage, so later createCharacter
			// calls can reuse it.
			copy(characters[i], characterPrefabs[i], outsidePosit);
		}

		StartCoroutine(startNextFrame());
	}

	// PopupStart.Start가 끝난 뒤에 시작한다
	private IEnumerator startNextFrame() {
		yield return null;
		startGame();
	}

	void Update() {
		// At most one fruit is launched per frame, and only while playing.
		if (state == STATE_PLAY && lvController.availableFruit(score)) {
			FruitInfo info = lvController.getFruitInfo();

			Fruit fruit = take(fruits, fruitPrefab);
			// ActiveFruit comes before setInfo, the same order used for halves and bombs.
			fruit.ActiveFruit(info.Posit);
			fruit.setInfo(info.Category, info.Posit, info.Id, Fruit.NORMAL, info.Rotation, info.Power);
			fruit.FruitScore = info.Score;
			fruit.ChID = info.ChID;

			count++;
			soundManager.playEffect(SoundSliceManager.EFFECT_SHOOT);
		}
	}

	public void startGame() {
		Util.print(className, "startGame()");

		score = 0;
		count = 0;
		VisibleChArrow = true;
		lvController.startInfo();

		if (slicePutty != null) {
			slicePutty.playAni(SlicePuttyController.ANI_IDLE);
		}
		showScore();

		// The round waits in READY until popupStart calls popupStartEnd.
		state = STATE_READY;
		popupStart.startPopup();
	}

	public int getGameState() {
		return state;
	}

	public void popupStartEnd() {
		state = STATE_PLAY;
	}

	public void popupClearEnd() {
		startGame();
	}

	public void gameEndGoNext() {
		GameObject.Find("SpriteForward").GetComponent<TouchNext>().LoadScene();
	}

	public void plusScore(int points) {
		score += points;
		showScore();

		if (slicePutty != null) {
			slicePutty.playAni(SlicePuttyController.ANI_SLICE);
		}
	}

	public void minusScore() {
		// The score never goes below zero: at 0 it stays 0, but the sound and the fail animation
		// still play.
		if (score > 0) {
			score--;
		}
		showScore();
		soundManager.playEffect(SoundSliceManager.EFFECT_MINUS_LIFE);

		if (slicePutty != null) {
			slicePutty.playAni(SlicePuttyController.ANI_FAIL);
		}
	}

	private void showScore() {
		Util.print(className, "score:" + score);
		scoreText.text = "" + score;
		scoreText.Commit();
	}

	// 반쪽은 점수를 내지 않으므로 FruitScore와 ChID는 건드리지 않는다
	public void createFruitHalf(int category, Transform trans, int id, int type, int rotation) {
		Fruit fruit = take(fruits, fruitPrefab);
		fruit.ActiveFruit(trans);
		fruit.setInfo(category, trans, id, type, rotation, Vector3.zero);
	}

	public void createParticle(Vector3 posit) {
		// Particles are not pooled: each copy is destroyed half a second later.
		Destroy(Instantiate(particle, posit, Quaternion.identity), 0.5f);
	}

	public void createBomb(Vector3 posit, int rotation, Vector3 power) {
		Bomb bomb = take(bombs, bombPrefab);
		bomb.ActiveBomb(posit);
		bomb.setInfo(posit, rotation, power);
	}

	public void createCharacter(Transform trans, int chID) {
		CharacterController ch = findFree(characters[chID]);

		if (ch != null) {
			ch.Active(trans);
			ch.setInfo(trans, chID);
		} else {
			// 새로 만든 캐릭터는 Start가 돈 다음 프레임에 나온다
			ch = copy(characters[chID], characterPrefabs[chID], outsidePosit);
			// The position is read now and passed along. If the round has ended by the next frame,
			// the copy is not activated and stays in the pool.
			StartCoroutine(activeCharacter(ch, trans.position, trans, chID));
		}
	}

	private IEnumerator activeCharacter(CharacterController ch, Vector3 posit, Transform trans, int chID) {
		yield return null;

		if (state == STATE_PLAY) {
			ch.Active(posit);
			ch.setInfo(trans, chID);
		}
	}

	// 풀에 그대로 남는다: 각자의 Enactive가 비활성화하면 다시 쓸 수 있다
	public void deleteFruit(Transform trans) {
	}

	public void deleteBomb(Transform trans) {
	}

	public void deleteCharacter(Transform trans) {
	}

	public void touchBomb(Vector3 posit) {
		Util.print(className, "touchBomb() score:" + score);

		Destroy(Instantiate(bombParticle, posit, Quaternion.identity), 0.5f);
		// END is set before the clearing, so Update stops launching fruit and any pending
		// activeCharacter call does nothing.
		state = STATE_END;

		// 무대 위의 것을 모두 거둔다 (이번 프레임에 나와 Start 전인 것도 있어 destroy 대신 직접)
		foreach (Fruit fruit in fruits) {
			if (fruit.gameObject.active) {
				iTween.Stop(fruit.gameObject);
				fruit.EnactiveFruit();
			}
		}
		foreach (Bomb bomb in bombs) {
			if (bomb.gameObject.active) {
				bomb.EnactiveBomb();
			}
		}
		foreach (List<CharacterController> pool in characters) {
			foreach (CharacterController ch in pool) {
				if (ch.gameObject.active) {
					ch.destroy();
				}
			}
		}

		// Only a strictly higher score replaces the saved best.
		if (score > Def.getBestScore()) {
			Util.print(className, "best score:" + score);
			Def.setBestScore(score);
		}

		popupClear.startPopup();
	}

	private T findFree<T>(List<T> pool) where T : Component {
		foreach (T item in pool) {
			// The first inactive item wins; the result is null when every item is busy or the pool
			// is empty.
			if (!item.gameObject.active) {
				return item;
			}
		}
		return null;
	}

	private T copy<T>(List<T> pool, GameObject prefab, Vector3 posit) where T : Component {
		T item = ((GameObject)Instantiate(prefab, posit, Quaternion.identity)).GetComponent<T>();
		pool.Add(item);
		return item;
	}

	private T take<T>(List<T> pool, GameObject prefab) where T : Component {
		T item = findFree(pool);
		if (item == null) {
			// A new fruit or bomb is copied at the origin; the caller's ActiveFruit or ActiveBomb
			// then places it.
			item = copy(pool, prefab, Vector3.zero);
		}
		return item;
	}
}
