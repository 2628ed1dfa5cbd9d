using UnityEngine;

/// <summary>
/// Timed-gift countdown: one instance for the whole app, kept across scene loads so a round goes on
/// during a game. "remaintime" holds what is left of the round, "timedownnum" the rounds finished.
/// </summary>
public class TimeDown : MonoBehaviour
{
    public static TimeDown Instance;
    public bool canBegin;//计时中
    public float time;//剩余的秒数
    // Seconds in a whole round.
    const float roundTime = 300;

    void Awake()
    {
        // The menu loaded again brings a second copy; the first one goes on counting.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void TimeDownBegin()
    {
        // A round left running at the last visit goes on from where it was.
        float remaintime = PlayerPrefs.GetFloat("remaintime");
        time = remaintime > 0 ? remaintime : roundTime;
        canBegin = true;
    }

    void Update()
    {
        if (!canBegin)
        {
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 0;
            canBegin = false;
            PlayerPrefs.SetInt("timedownnum", PlayerPrefs.GetInt("timedownnum") + 1);
        }
        PlayerPrefs.SetFloat("remaintime", time);
    }
}
