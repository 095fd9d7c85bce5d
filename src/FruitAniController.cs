/*
 * Runs a chained slicing animation on this object and its two halves, right and left, through
 * iTween completion callbacks. Start hides both particle objects and moves this object by
 * (distanceStep1X, distanceStep1Y). Each finished tween calls itweenComplete with the next step
 * number as a string, and that call starts the following stage. STEP1 shows the knife particle and
 * shakes the scale. STEP2 swaps to the main particle and pushes the halves apart. STEP3 spins both
 * halves and drops them 1.5 units while spreading them further; it registers no callback, so STEP4
 * is never sent.
 */
using UnityEngine;

public class FruitAniController : MonoBehaviour
{
    const string className = "FruitAniController";
    const int STEP1 = 0;
    const int STEP2 = 1;
    const int STEP3 = 2;
    const int STEP4 = 3;

    public GameObject right;
    public GameObject left;

    public GameObject particle;
    public GameObject particle_knife;

    public float timeStep1;
    public float timeStep2;
    public float timeStep3;
    public float timeStep4;

    public float distanceStep1X;
    public float distanceStep1Y;

    public int rotateNum;

    // Use this for initialization
    void Start()
    {
        // Both particle objects start inactive; STEP1 turns on particle_knife, and STEP2 swaps it
        // for particle.
        particle.SetActiveRecursively(false);
        particle_knife.SetActiveRecursively(false);

        // The target is computed from the position at Start and keeps z, so distanceStep1X 2 from
        // x 1 ends at x 3.
        Vector3 direction = new Vector3(transform.position.x + distanceStep1X, transform.position.y + distanceStep1Y, transform.position.z);
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "position", direction,
                "time", timeStep1,
                "delay", 0,
                "easeType", "easeOutExpo",
                "onComplete", "itweenComplete",
                "onCompleteParams", "" + STEP1
            )
        );
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// iTween passes the onCompleteParams string here, and int.Parse turns "0" to "2" back into the
    /// step constants; an id that is not a number makes int.Parse throw.
    /// </summary>
    public void itweenComplete(string id)
    {
        Util.print(className, "itweenComplete::" + id);

        int stepValue = int.Parse(id);

        switch (stepValue)
        {
            case STEP1:
                {
                    particle_knife.SetActiveRecursively(true);
                    // The shake reports back to this object with STEP2, so the halves split only
                    // after timeStep2 seconds of shaking.
                    iTween.ShakeScale(
                        gameObject,
                        iTween.Hash(
                            "x", 0.1f,
                            "y", 0.1f,
                            "z", 0.1f,
                            "time", timeStep2,
                            "delay", 0,
                            "onComplete", "itweenComplete",
                            "onCompleteParams", "" + STEP2
                        )
                    );
                }
                break;

            case STEP2:
                {
                    particle_knife.SetActiveRecursively(false);
                    particle.SetActiveRecursively(true);

                    // Random.Range(0.1f, 0.15f) gives each half its own gap on every run; for
                    // example right may move 0.12 to the right while left moves 0.14 to the left.
                    Vector3 direction_right = new Vector3(right.transform.position.x + Random.Range(0.1f, 0.15f), right.transform.position.y, right.transform.position.z);
                    // Only the right half's tween carries the callback, and oncompletetarget sends
                    // it to this object's itweenComplete rather than to right. Both halves use
                    // timeStep3, so they finish together.
                    iTween.MoveTo(
                        right,
                        iTween.Hash(
                            "position", direction_right,
                            "time", timeStep3,
                            "delay", 0,
                            "easeType", "easeOutExpo",
                            "oncompletetarget", gameObject,
                            "onComplete", "itweenComplete",
                            "onCompleteParams", "" + STEP3
                        )
                    );
                    Vector3 direction_left = new Vector3(left.transform.position.x - Random.Range(0.1f, 0.15f), left.transform.position.y, left.transform.position.z);
                    iTween.MoveTo(
                        left,
                        iTween.Hash(
                            "position", direction_left,
                            "time", timeStep3,
                            "delay", 0,
                            "easeType", "easeOutExpo"
                        )
                    );
                }
                break;

            case STEP3:
                {
                    // iTween RotateBy multiplies the amount by 360, so rotateNum 2 gives two full
                    // turns around z; both halves turn the same way.
                    iTween.RotateBy(
                        right,
                        iTween.Hash(
                            "z", rotateNum,
                            "easeType", "easeOutQuad",
                            "time", timeStep4,
                            "delay", 0
                        )
                    );

                    iTween.RotateBy(
                        left,
                        iTween.Hash(
                            "z", rotateNum,
                            "easeType", "easeOutQuad",
                            "time", timeStep4,
                            "delay", 0
                        )
                    );

                    // Each half falls 1.5 units and spreads outward by a random 0.5 to 1.0. The
                    // moves use timeStep4, the same time as the rotation, so the spin and the fall
                    // end together.
                    Vector3 direction_right = new Vector3(right.transform.position.x + Random.Range(0.5f, 1.0f), right.transform.position.y - 1.5f, right.transform.position.z);
                    iTween.MoveTo(
                        right,
                        iTween.Hash(
                            "position", direction_right,
                            "time", timeStep4,
                            "delay", 0,
                            "easeType", "easeOutQuad"
                        )
                    );
                    Vector3 direction_left = new Vector3(left.transform.position.x - Random.Range(0.5f, 1.0f), left.transform.position.y - 1.5f, left.transform.position.z);
                    iTween.MoveTo(
                        left,
                        iTween.Hash(
                            "position", direction_left,
                            "time", timeStep4,
                            "delay", 0,
                            "easeType", "easeOutQuad"
                        )
                    );
                }
                break;

            case STEP4:
                break;
        }
    }
}
