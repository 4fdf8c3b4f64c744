/*
 * One booster slot in the level-start popup. It caches the count shown for its BoosterType;
 * UpdateNumbers compares that cache with GameManager and, on a change, pulses the number and
 * writes the new count half a second later. New plays a sparkle sound, a spin and the particle
 * effect for a newly unlocked booster.
 */
using UnityEngine;

public class MenuBooster : MonoBehaviour {


	public BoosterType boosterType;

	/// <summary>
	/// Count currently displayed; it differs from GameManager's count only between a purchase and
	/// the delayed UpdateNum.
	/// </summary>
	private int number;

	public GameObject active;
	public GameObject deactive;
	public tk2dTextMesh tkNumber;

	public ParticleSystem blood;


	void Awake()
	{
	}

	public void SetBoosterActive(bool pActive)
	{
		if (pActive) {
			active.SetActive (true);
			deactive.SetActive (false);
		} else {
			active.SetActive (false);
			deactive.SetActive (true);
		}
	}

    public void New()
    {
        LeanTween.delayedCall(0.5f, PlayPart);
    }

    void PlayPart()
    {
        MasterAudio.PlaySoundAndForget("Sparkles");

        // One full turn around the z axis over 2 seconds.
        LeanTween.rotateAround(gameObject, Vector3.forward, 360, 2).setEase(LeanTweenType.easeOutElastic);

        blood.Play();
    }

	public void UpdateNumbers()
	{
		switch (boosterType)
		{
		case BoosterType.TRAJECTORY:
		{
			if (number != GameManager.Instance().trajNum)
			{
				Anim();
			}
			break;
		}
		case BoosterType.ALLCOLORS:
		{
			if (number != GameManager.Instance().allNum)
			{
				Anim();
			}
			break;
		}
		case BoosterType.ATOMBOMB:
		{
			if (number != GameManager.Instance().atomNum)
			{
				Anim();
			}
			break;
		}
		case BoosterType.BOMB:
		{
			if (number != GameManager.Instance().bombNum)
			{
				Anim();
			}
			break;
		}
		case BoosterType.LINEBOMB:
		{
			if (number != GameManager.Instance().lineNum)
			{
				Anim();
			}
			break;
		}
		case BoosterType.PACMAN:
		{
			if (number != GameManager.Instance().pacNum)
			{
				Anim();
			}
			break;
		}
		}
	}

	void Anim()
	{
		LeanTween.delayedCall(0.5f, UpdateNum);
		// The number grows to 1.6 times over 0.25 seconds and shrinks back over the next 0.25, so
		// the new count appears at 0.5 seconds, just as the pulse ends.
		LeanTween.scale(tkNumber.gameObject, Vector3.one * 1.6f, 0.25f).setEase (LeanTweenType.easeOutSine);
		LeanTween.scale(tkNumber.gameObject, Vector3.one, 0.25f).setEase (LeanTweenType.easeOutSine).setDelay(0.25f);
	}

	public void UpdateNum()
	{
		switch (boosterType)
		{
		case BoosterType.TRAJECTORY:
		{
			number = GameManager.Instance().trajNum;
			break;
		}
		case BoosterType.ALLCOLORS:
		{
			number = GameManager.Instance().allNum;
			break;
		}
		case BoosterType.ATOMBOMB:
		{
			number = GameManager.Instance().atomNum;
			break;
		}
		case BoosterType.BOMB:
		{
			number = GameManager.Instance().bombNum;
			break;
		}
		case BoosterType.LINEBOMB:
		{
			number = GameManager.Instance().lineNum;
			break;
		}
		case BoosterType.PACMAN:
		{
			number = GameManager.Instance().pacNum;
			break;
		}
		}

		tkNumber.text = number.ToString();
	}

	// Use this for initialization
	void Start () {
		// Seeds the cache so the first UpdateNumbers only animates real changes.
		UpdateNum();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
