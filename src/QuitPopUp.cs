using System;
using UnityEngine;

public class QuitPopUp : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Quit()
    {
        if (GameManager.Instance().notif)
        {
            TimeSpan span = GameManager.Instance().lastDate - DateTime.Now;
            float totalSeconds = (float)span.TotalSeconds;
            // 1800 seconds is the 30-minute life timer; Abs treats lastDate in past or future
            // alike, so 10 minutes elapsed leaves 1200 seconds.
            float time = 1800 - Mathf.Abs(totalSeconds);
            if (time > 0f && GameManager.Instance().dateSet)
            {
                AndroidBridgeManager.Instance().FireNotification("Bubble Shooter Monsters", "Lifes recharged!", (long)time, 1);
            }
            // Comeback reminders come after one day (86400 seconds) and one week (604800);
            // distinct ids 1–3 keep them separate.
            AndroidBridgeManager.Instance().FireNotification("Bubble Shooter Monsters", "Come back. We miss you...", 86400, 2);
            AndroidBridgeManager.Instance().FireNotification("Bubble Shooter Monsters", "Come back. We still miss you...", 604800, 3);
        }
        Application.Quit();
    }
}
