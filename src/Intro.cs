/*
 * Plays the intro sequence: the logo fades out while the button fades in, and a coroutine walks
 * both monsters to each toy in turn and carries the toy into a bubble. Toy and bubble indices
 * advance together but wrap independently, and the bubble sequence starts at a random index. Each
 * toy's shadow gets ShadowDisappear as the monsters reach it, and the toy gets ToyBounce once it
 * has settled, after which the monsters return to the positions captured in Start.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour
{

    public GameObject[] toys;

    [System.Serializable]
    public class MyBubble
    {
        public GameObject bubble;
        public float targetScale;
        public bool used = false;
    }

    public MyBubble[] bubbles;

    public GameObject pinkMonster;
    public GameObject blueMonster;

    /// <summary>
    /// Seconds for the walk to the toy, the walk to the bubble, and the pause before the toy starts
    /// bouncing; each loop iteration lasts their sum, 4.75 seconds.
    /// </summary>
    float delay1 = 2;
    float delay2 = 2;
    float delay3 = 0.75f;

    Vector3 pinkStart;
    Vector3 blueStart;

    /// <summary>
    /// Opposite x offsets so the two monsters stand either side of the target instead of
    /// overlapping.
    /// </summary>
    Vector3 pinkOffset = new Vector3(-0.5f,0,0);
    Vector3 blueOffset = new Vector3(0.5f,0,0);

    int countToy = 0;
    int countBubble = 0;

    Animator pink;
    Animator blue;

    public tk2dSprite logo;
    public tk2dSlicedSprite button;

    LeanTweenType tweenIn = LeanTweenType.easeInOutSine;
    LeanTweenType tweenOut = LeanTweenType.easeInOutSine;
    LeanTweenType tweenBack = LeanTweenType.easeInOutSine;

    public static Intro _instance = null;

    public static Intro Instance()
    {
        return _instance;
    }

    void SetLogoAlpha(float alpha)
    {
        Color logoCol = logo.color;
        logoCol.a = alpha;
        logo.color = logoCol;
    }

    void SetButtonAlpha(float alpha)
    {
        Color buttonCol = button.color;
        buttonCol.a = alpha;
        button.color = buttonCol;
    }

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Color logoCol = logo.color;
        logoCol.a = 0;
        button.color = logoCol;

        pink = pinkMonster.GetComponent<Animator>();
        blue = blueMonster.GetComponent<Animator>();

        countToy = 0;
        // Random start index, e.g. with 4 bubbles countBubble may start at 2, giving bubbles 2, 3,
        // 0, 1.
        countBubble = Random.Range(0, bubbles.Length);

        pinkStart = pinkMonster.transform.position;
        blueStart = blueMonster.transform.position;

        StartCoroutine(LogoAnimation());

        StartCoroutine(MakeAnimations());
    }

    IEnumerator LogoAnimation()
    {
        // After a 1 second delay, and over 1 second, the logo alpha goes from 1 to 0 while the
        // button alpha goes from 0 to 1.
        LeanTween.value(logo.gameObject, SetLogoAlpha, 1f, 0, 1).setDelay(1).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(button.gameObject, SetButtonAlpha, 0f, 1, 1).setDelay(1).setEase(LeanTweenType.easeInOutSine);

        yield return null;
    }

    IEnumerator MakeAnimations()
    {
        yield return new WaitForSeconds(0.5f);

        // Runs once per bubble, so with 5 bubbles and 3 toys the toys used are 0, 1, 2, 0, 1.
        for (int i = 0; i < bubbles.Length; i++)
        {
            LeanTween.move(pinkMonster, toys[countToy].transform.position + pinkOffset, delay1).setEase(tweenIn);
            // Delayed by delay1 so this leg starts when the walk to the toy ends.
            LeanTween.move(pinkMonster, bubbles[countBubble].bubble.transform.position + pinkOffset, delay2).setDelay(delay1).setEase(tweenOut);

            LeanTween.move(blueMonster, toys[countToy].transform.position + blueOffset, delay1).setEase(tweenIn);
            LeanTween.move(blueMonster, bubbles[countBubble].bubble.transform.position + blueOffset, delay2).setDelay(delay1).setEase(tweenOut);

            LeanTween.move(toys[countToy], bubbles[countBubble].bubble.transform.position, delay2).setDelay(delay1).setEase(tweenOut);

            yield return new WaitForSeconds(delay1);

            AddShadow(toys[countToy].gameObject.GetComponent<ToyShadowHelper>().Shadow);
        

            yield return new WaitForSeconds(delay2);

            yield return new WaitForSeconds(delay3);

            toys[countToy].gameObject.AddComponent<ToyBounce>();

            countToy++;
            if (countToy >= toys.Length)
            {
                countToy = 0;
            }

            countBubble++;
            if (countBubble >= bubbles.Length)
            {
                countBubble = 0;
            }
        }

        LeanTween.move(blueMonster, blueStart, 1).setEase(tweenBack);
        LeanTween.move(pinkMonster, pinkStart, 1).setEase(tweenBack);
    }

    void AddShadow(GameObject go)
    {
        go.AddComponent<ShadowDisappear>();    
    }

    // Update is called once per frame
    void Update()
    {

    }

}
