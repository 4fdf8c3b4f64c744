/*
 * Splash screen: initialises GameManager, rotates the middle image from a -15 degree tilt back to
 * upright while the shine fades to half alpha, then 1.5 seconds later fades to black and loads
 * scene index 1.
 */
using UnityEngine;

public class IntroAnimation : MonoBehaviour
{
    public UnityEngine.UI.Image logo;
    public UnityEngine.UI.Image middle;
    public UnityEngine.UI.Image shine;

    float fadeTime = 0.5f;

    // Use this for initialization
    void Awake ()
    {
        // Awake runs before Start, so GameManager is initialised before the tweens and the scene
        // load are scheduled.
        GameManager.Instance().Init();

        Vector3 pMiddle = middle.gameObject.transform.eulerAngles;
        pMiddle.z = -15;
        middle.gameObject.transform.eulerAngles = pMiddle;
        SetAlphaShine(0);

    }

    void SetAlphaShine(float pAlpha)
    {
        Color col = shine.color;
        col.a = pAlpha;
        shine.color = col;
    }

    void SetAlphaLogo(float pAlpha)
    {
        Color col = logo.color;
        col.a = pAlpha;
        logo.color = col;
    }

    void SetAlphaMiddle(float pAlpha)
    {
        Color col = middle.color;
        col.a = pAlpha;
        middle.color = col;
    }

    void Start()
    {
        LeanTween.rotate(middle.gameObject, Vector3.zero, 1).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(shine.gameObject, SetAlphaShine, 0, 0.5f, 1f).setEase(LeanTweenType.easeInOutSine);

        // Fires half a second after the one-second tweens end.
        LeanTween.delayedCall(1.5f, NextLevel);
    }

    void NextLevel()
    {
        CameraFade.LoadLevel(1, 0.25f, 0.25f, Color.black);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
