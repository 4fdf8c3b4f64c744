/*
 * Saves a big monster when its bubble is popped with a score. SetFalling destroys the enclosing
 * bubble and adds the monster sprite to GUIManager's shared currentBigMonsterList. It then tweens
 * the sprite to a showcase point and on to the goal position. After the tweens, Deactive takes the
 * sprite off the list. ReOrder runs on both the add and the removal, so the remaining sprites stay
 * evenly spaced.
 */
using UnityEngine;

public class BigMonsterContainer : MonoBehaviour, IContainer 
{
	public GameObject bubble;
	public BigMonsterType bigMonsterType;
	public tk2dSprite monsterSprite;
	Color spriteColor;
	/// <summary>
	/// Flight timing: the showcase phase runs 0 to 0.75s. The goal phase starts at time01+delay01 =
	/// 1.0s and its moves end at 1.75s. Deactive is scheduled for the same moment.
	/// </summary>
	float time01 = 0.75f;
	float time02 = 0.75f;
	float delay01 = 0.25f;

	/// <summary>
	/// Only this overload frees the monster; the score itself is not used.
	/// </summary>
	public void PopBubble(int pScore)
	{
		SetFalling();
	}	

	public void PopBubble()
	{

	}
	
	public int PopBubble(Index pIndex)
	{
		return 0;
	}
	
	public void SetFalling()
	{
		ToyBounce  toyBounce = monsterSprite.gameObject.GetComponent<ToyBounce>();
		
		if (toyBounce != null) 
			toyBounce.Deactivate();

		MasterAudio.PlaySoundAndForget("Sparkles");
		PathologicalGames.PoolManager.Pools["Trajectory"].Spawn("ExplosionSpray", gameObject.transform.position, Quaternion.identity);
		
		if (bubble != null)
			DestroyImmediate (bubble);

		GUIManager.Instance().MakeMessage ("SAVED!");
		
		// This is read before the Add below, so each newly saved monster sorts above those already
		// in the list.
		monsterSprite.SortingOrder = 20 + GUIManager.Instance().currentBigMonsterList.Count;	
		monsterSprite.GetComponent<Renderer>().sortingLayerName = "GUI";
		
		// The showcase point is half the screen width, shifted by currentBigMonsters * 0.5, and
		// 66% of the screen height, at z = 1.
		Vector3 pos = GUIManager.Instance().screenSize;
		pos.x *= 0.5f;
		pos.x += GUIManager.Instance().currentBigMonsters * 0.5f;
		pos.y *= 0.66f;
		pos.z = 1;
		
		GUIManager.Instance().MakeStarBG(pos);

		GUIManager.Instance().currentBigMonsterList.Add(monsterSprite.gameObject);
		
		ReOrder();

		LeanTween.move (gameObject, pos, time01).setEase(LeanTweenType.easeSpring);
		
		LeanTween.rotateAroundLocal(gameObject, Vector3.forward, 360, time01).setEase(LeanTweenType.easeSpring);
		LeanTween.value (gameObject, SetScale, monsterSprite.scale, Vector3.one, time01).setEase(LeanTweenType.easeOutBounce);
		
		LeanTween.move (gameObject, GUIManager.Instance().goalPosition.position, time02).setEase(LeanTweenType.easeOutSine).setDelay(time01+delay01);
		LeanTween.value (gameObject, SetScale, Vector3.one, Vector3.one/3.0f, time02).setEase(LeanTweenType.easeOutSine).setDelay(time01+delay01);
		// The fade starts one extra delay01 later, at 1.25s, and ends at 2.0s.
		LeanTween.value (gameObject, SetAlpha, 1.0f, 0.2f, time02).setEase(LeanTweenType.easeOutSine).setDelay(time01+delay01*2);
		LeanTween.move (monsterSprite.gameObject, GUIManager.Instance().goalPosition.position, time02).setEase(LeanTweenType.easeOutSine).setDelay(time01+delay01);
		
		LeanTween.delayedCall(time01 + delay01 + time02, Deactive);
		
		// The goal counter rises immediately, before any of the tweens finish.
		LevelManager.Instance().currentGoal++;
	}
	
	void ReOrder ()
	{
		// Spreads the list evenly around local x = 0. With a width of 1024 and 3 entries, the
		// spacing is 1024/4 = 256, wb = 256, and the x values are -256, 0 and 256.
		float spaceBetweenBigMonster = (GUIManager.Instance().screenSize.x) / (GUIManager.Instance().currentBigMonsterList.Count + 1);

		float wb = (GUIManager.Instance().currentBigMonsterList.Count - 1) * spaceBetweenBigMonster;
		wb = wb * 0.5f;
		
		for (int i = 0; i < GUIManager.Instance().currentBigMonsterList.Count; i++)
		{			
			Vector3 pos2 = GUIManager.Instance().currentBigMonsterList[i].transform.localPosition;
			pos2.x = -wb + i * spaceBetweenBigMonster;
			GUIManager.Instance().currentBigMonsterList[i].transform.localPosition = pos2;
		}
	}
	
	/// <summary>
	/// Runs from the delayed call once the flight ends. It also hides the shared star background,
	/// whichever monster turned it on.
	/// </summary>
	void Deactive ()
	{	
		GUIManager.Instance().currentBigMonsterList.Remove(monsterSprite.gameObject);
		GUIManager.Instance().UpdateGoal();
		GUIManager.Instance().starBG.gameObject.SetActive(false);
		ReOrder();
	}
	
	void SetScale(Vector3 pScale)
	{
		monsterSprite.scale = pScale;
	}
	
	void SetAlpha(float pAlpha)
	{
		spriteColor = monsterSprite.color;
		spriteColor.a = pAlpha;
		monsterSprite.color = spriteColor;
	}
	
	void Awake ()
	{
		switch (bigMonsterType)
		{
			case BigMonsterType.NORMAL:
				// The integer Random.Range excludes its upper bound, so this picks Toy_1 to Toy_9.
				int id = Random.Range (1, 10);
				monsterSprite.SetSprite("Toy_"+id);
			break;
			case BigMonsterType.LONG:
				int id2 = Random.Range (1, 1);
				monsterSprite.SetSprite("ToyLong_"+id2);
			break;	
		}
	}
	
	void Start()
	{

	}
		
	void Update() 
	{

	}

}
