/*
 * Each frame refreshes heart regeneration and, while a refill timer runs, shows the time left and
 * refills to 5 hearts when it expires.
 */
using UnityEngine;
using System;

public class Lives : MonoBehaviour {


    public tk2dTextMesh time;

    void Start()
    {

    }

    void Update()
    {
        GameManager.Instance().CheckHeartTime();

		if (GameManager.Instance().dateSet)
		{

			if (GameManager.Instance().heart >= 5)
			{
				GameManager.Instance().dateSet = false;
			}

			if (!time.gameObject.activeSelf)
			{
				time.gameObject.SetActive(true);
			}

			TimeSpan ts = GameManager.Instance().lastDate - DateTime.Now;
			float totalSeconds = (float)ts.TotalSeconds;

			// Remaining time is 30 minutes minus the seconds since lastDate, e.g. lastDate 10
			// minutes ago gives 1800 - 600 = 1200, shown as 20:00.
			float rest = (30 * 60) - Mathf.Abs(totalSeconds);
			time.text = FormatTime(rest);

			if (rest <= 0)
			{
				GameManager.Instance().SetDateSet(false);
				GameManager.Instance().SetHeart(5);
                MenuGUI.Instance().SetHearts(GameManager.Instance().heart, 5);
			}

		}
		else
		{
			if (time.gameObject.activeSelf)
			{
				time.gameObject.SetActive(false);
			}
		}
    }

    string FormatTime(float fTime)
    {
        TimeSpan t = TimeSpan.FromSeconds(fTime);
        // Only the minutes and seconds parts are shown, so 1800 seconds prints 30:00.
        return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
    }
}
