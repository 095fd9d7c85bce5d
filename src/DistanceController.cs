using UnityEngine;

public class DistanceController : MonoBehaviour
{
    const string className = "DistanceController";
    const int STEP1 = 0;

    float startTime;
    Vector3 posit;

    public float startTimeValue = 5f;
    public float runningTimeValue = .5f;

    bool isFirst = true;
#if UNITY_IPHONE
        Vector3 startPosit = new Vector3(10f, 1f, -2f);
#else
    Vector3 startPosit = new Vector3(10f, 1f, -2f);
#endif
    bool isFirstEnd = true;
    public float endTimeValue = 8f;



    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
        transform.position = startPosit;

    }

    // Update is called once per frame
    void Update()
    {
        if (isFirst && Time.time - startTime >= startTimeValue)
        {
#if UNITY_IPHONE
            Vector3 targetPosit = new Vector3(9.959953f, 0.9887559f, -1.60477f);
#else
            Vector3 targetPosit = new Vector3(9.959953f, 0.9887559f, -1.60477f);
#endif

            iTween.MoveTo(
                gameObject,
                iTween.Hash(
                    "position", targetPosit,
                    "time", runningTimeValue,
                    "delay", 0,
                    "easeType", "easeInExpo",
                    "onComplete", "itweenComplete",
                    "onCompleteParams", "" + STEP1
                )
            );

            isFirst = false;
        }

        if (isFirstEnd && Time.time - startTime >= endTimeValue)
        {
#if UNITY_IPHONE
            Vector3 targetPosit = new Vector3(10.1f, 0.9887559f, -1.60477f);
#else
            Vector3 targetPosit = new Vector3(10.1f, 0.9887559f, -1.60477f);
#endif
            transform.position = targetPosit;

            isFirstEnd = false;
        }
    }

    public void itweenComplete(string id)
    {
        Util.print(className, "itweenComplete::" + id);

        int stepValue = int.Parse(id);

        switch (stepValue)
        {
            case STEP1:
                break;
        }
    }
}
