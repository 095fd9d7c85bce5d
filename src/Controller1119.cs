/*
 * Runs a lane game in which the "CH" object moves between seven points, tPoints[0..6], on arrow
 * keys or horizontal swipes. Meanwhile a coroutine spawns, every interval seconds, a random runner
 * on a random rail with a random fruit parented to it. currentScorePosition is static and shared
 * with player1119, which raises, lowers or clears it when runners touch "CH". Start resets it to 0
 * each time the scene loads.
 */
using UnityEngine;
using System.Collections;

public class Controller1119 : MonoBehaviour {

    /// <summary>
    /// It is static so that every player1119 instance updates one shared count of collected fruit.
    /// </summary>
    public static int currentScorePosition = 0;

    /// <summary>
    /// fruits and runners are indexed with Random.Range(0,7), which yields 0 to 6, so each needs at
    /// least seven entries.
    /// </summary>
    public GameObject[] fruits;
    public GameObject[] runners;

    public GameObject[] scorePoints;
    public GameObject[] scoreFruits;


    /// <summary>
    /// Only indices 0 to 6 are used, and the character starts on index 3.
    /// </summary>
    public GameObject[] tPoints;

    /// <summary>
    /// rails and fruitsStartPoints share one random index, so entry i of each must describe the
    /// same lane and both need at least seven entries.
    /// </summary>
    public GameObject[] rails;
    public Transform[] fruitsStartPoints;

    public float interval = 0.5f;

    /// <summary>
    /// This is roughly the length of a lane move in seconds at timeScale 1. At 60 fps with 0.1, t
    /// grows by about 0.167 per frame, so a move takes about six frames.
    /// </summary>
    public float chMoveSpeed = 0.1f;


    Transform ch;
    int currentPointPosition;
    Vector3 mousePos;

    void Start () {
        currentPointPosition = 3;
        currentScorePosition = 0;

        ch = GameObject.Find("CH").transform;
        ch.position = tPoints[currentPointPosition].transform.position;
        StartCoroutine(CreateEnemy());
	}

    void Update(){
        // The left key raises the index and the right key lowers it, and each move is held within
        // 0 to 6.
        if (Input.GetKeyUp("left") && currentPointPosition<6){
            currentPointPosition++;
            StartCoroutine(Transition());
        }

        if (Input.GetKeyUp("right") && currentPointPosition>0){
            currentPointPosition--;
            StartCoroutine(Transition());
        }

        // For touch, the start position is recorded on Began and compared on Ended. A swipe of
        // (100, 200) normalizes to x ≈ 0.447 and moves one lane, while (50, 300) gives x ≈ 0.164
        // and is ignored.
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            switch (t.phase)
            {
                case TouchPhase.Began:
                    mousePos = Input.mousePosition;
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                    Debug.Log((Input.mousePosition - mousePos).normalized);
                    Vector3 direction = (Input.mousePosition - mousePos).normalized;

                    // A rightward swipe lowers the index, the same as the right arrow key.
                    if (direction.x > 0.3f && currentPointPosition>0){

                        currentPointPosition--;
                        StartCoroutine(Transition());
                    }
                    if (direction.x < -0.3f && currentPointPosition<6)
                    {
                        currentPointPosition++;
                        StartCoroutine(Transition());
                    }
                    break;
            }
        }

        // Mouse input only records and logs the drag; it never moves the character.
        if (Input.GetMouseButtonDown(0))
        {
            mousePos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log((Input.mousePosition - mousePos).normalized);

            
        }
    }

    //player Control
    IEnumerator Transition(){
        float t=0;
        // The target is read from currentPointPosition every frame, so a later input also
        // redirects a transition that is already running.
        Vector3 startingPos = ch.transform.position;

        while(t<1){
            // Vector3.Lerp clamps t at 1, so the final frame lands exactly on the target point
            // even when t passes 1.
            t += Time.deltaTime * (Time.timeScale/chMoveSpeed);

            ch.transform.position = Vector3.Lerp(startingPos, tPoints[currentPointPosition].transform.position, t);
            yield return 0;
        }

    }

    //create fruits and runners
    IEnumerator CreateEnemy(){

        // This loop runs for as long as the coroutine lives, which is tied to this component's
        // object.
        while(true){
            yield return new WaitForSeconds(interval);



            //Random 값
            int fruitIndex = Random.Range(0,7);
            int startPointIndex = Random.Range(0,7);
            int runnerIndex = Random.Range(0,7);

            //runner object 생성
            GameObject run = Instantiate(runners[runnerIndex], fruitsStartPoints[startPointIndex].transform.position, Quaternion.identity) as GameObject;

            // PathExample1 is written by index, so its path must already have a slot for every
            // child of the chosen rail.
            PathExample1 pe = run.GetComponent<PathExample1>();

            int count=0;
            // Rail children are copied in hierarchy order, and that order becomes the runner's
            // path order.
            foreach (Transform child in rails[startPointIndex].transform) {
                pe.path[count] = child;
                count++;
            }



            // The fruit is turned toward the main camera once, at spawn. It is parented to the
            // runner so it moves with it, and player1119 later reads the runner's children.
            GameObject fruit = Instantiate(fruits[fruitIndex], fruitsStartPoints[startPointIndex].transform.position, Quaternion.LookRotation(Camera.main.transform.position - fruitsStartPoints[startPointIndex].transform.position)) as GameObject;
            fruit.transform.parent = run.transform;
        }
    }


}
