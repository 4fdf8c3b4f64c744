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
            TimeSpan span = (TimeSpan)(GameManager.Instance().lastDate - DateTime.Now);
            float totalSeconds = (float)span.TotalSeconds;
            // 0x708 is 1800 seconds, the 30-minute life timer; Abs treats lastDate in past or
            // future alike, so 10 minutes elapsed leaves 1200 seconds.
            float time = 0x708 - Mathf.Abs(totalSeconds);
            if ((time > 0f) && GameManager.Instance().dateSet)
            {
                AndroidBridgeManager.Instance().FireNotification("Bubble Shooter Monsters", "Lifes recharged!", (long)time, 1);
            }
            // Comeback reminders use 0x15180 (86400 seconds, one day) and 0x93a80 (604800, one
            // week); distinct ids 1–3 keep them separate.
            AndroidBridgeManager.Instance().FireNotification("Bubble Shooter Monsters", "Come back. We miss you...", 0x15180L, 2);
            AndroidBridgeManager.Instance().FireNotification("Bubble Shooter Monsters", "Come back. We still miss you...", 0x93a80L, 3);
        }
        Application.Quit();
    }
}
