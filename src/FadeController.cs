/*
 * Fades the alpha of this object's material with iTween in two one-shot phases, both timed from
 * Start. After startTimeValue seconds the start fade runs toward alpha 1 if isWhiteFlag is set, or
 * toward 0 if it is not, starting from the opposite alpha that Start applied. The end phase waits
 * until endFlag is true, which nothing here sets. Once endTimeValue seconds have passed since
 * Start, it snaps the colour to the opposite alpha and fades over endTimeWhiteValue seconds.
 */
using UnityEngine;

public class FadeController : MonoBehaviour
{
    const string className = "FadeController";
    const int STEP1 = 0;

    float startTime;
    public bool endFlag;
    float endTime;

    public float startTimeValue = 5f;
    public float timeWhiteValue = 10f;
    public bool isWhiteFlag = true;
    Color whiteAlpha0 = new Color(1f, 1f, 1f, 0f);
    Color whiteAlpha1 = new Color(1f, 1f, 1f, 1f);
    bool isFirst = true;
    public float endTimeValue = 10f;
    public float endTimeWhiteValue = 3f;
    public bool endTimeIsWhiteFlag = true;
    bool isFirstEnd = true;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        // endTime is taken at Start as well, so the end phase counts from the same moment. If
        // endFlag turns true after endTimeValue seconds have already passed, the end fade starts
        // on that same frame.
        endTime = Time.time;

        if (isWhiteFlag)
            gameObject.renderer.material.color = whiteAlpha0;
        else
            gameObject.renderer.material.color = whiteAlpha1;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFirst && Time.time - startTime >= startTimeValue)
        {
            if (isWhiteFlag)
            {
                // The start fade lasts timeWhiteValue; the end fade lasts endTimeWhiteValue.
                iTween.ColorTo(
                    gameObject,
                    iTween.Hash(
                        "a", 1f,
                        "time", timeWhiteValue,
                        "delay", 0f,
                        "easeType", "easeOutQuad"
                    )
                );
            }
            else
            {
                iTween.ColorTo(
                    gameObject,
                    iTween.Hash(
                        "a", 0f,
                        "time", timeWhiteValue,
                        "delay", 0f,
                        "easeType", "easeOutQuad"
                    )
                );
            }
            // Update keeps running, but with isFirst false the start fade is requested only this
            // once.
            isFirst = false;
        }

        if (endFlag && isFirstEnd && Time.time - endTime >= endTimeValue)
        {
            if (endTimeIsWhiteFlag)
            {
                // The alpha is reset before the tween, so the end fade always begins from fully
                // transparent, whatever the start fade left behind.
                gameObject.renderer.material.color = whiteAlpha0;
                iTween.ColorTo(
                    gameObject,
                    iTween.Hash(
                        "a", 1f,
                        "time", endTimeWhiteValue,
                        "delay", 0f,
                        "easeType", "easeOutQuad"
                    )
                );
            }
            else
            {
                gameObject.renderer.material.color = whiteAlpha1;
                iTween.ColorTo(
                    gameObject,
                    iTween.Hash(
                        "a", 0f,
                        "time", endTimeWhiteValue,
                        "delay", 0f,
                        "easeType", "easeOutQuad"
                    )
                );
            }
            isFirstEnd = false;
        }
    }
}
