/*
 * A button that spends one unit of a booster type. SelectBooster acts only while the count is
 * above zero. It applies the booster through Shooter, writes the new count back with the
 * GameManager setter for that type, and refreshes the label and panels. An empty count, or
 * trajectory already on, plays a shake instead. isAnimating stops shakes from overlapping.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoosterButton : MonoBehaviour 
{	
	public BoosterType boosterType;
	int number;
	public GameObject empty;
	public GameObject full;
	public tk2dTextMesh tkNumber;
	bool isAnimating;
	
	/// <summary>
	/// Sets the count without spending any and updates the display, so the panels match the stored
	/// amount.
	/// </summary>
	public void InitBooster(int pNumber)
	{
		number = pNumber;
		UpdateBooster();
	}
	
	public void SelectBooster()
	{
		if (number > 0)
		{
			// Three of the six cases (trajectory, all colors and atom bomb) also log a Flurry
			// "Booster" event with the level, action and type.
			switch (boosterType)
			{	
				case BoosterType.TRAJECTORY:
					// The trajectory guide is a one-time switch. Once on, it hides this button,
					// and any further press shakes instead of spending.
					if (!GUIManager.Instance().trajectory)
					{
						GUIManager.Instance().trajectory = true;
						Shooter.Instance().SetTrajectory();
						
						MasterAudio.PlaySoundAndForget("Sparkles");
						number--;
						UpdateBooster();
						PressAnimation();
						Shooter.Instance().boosterCreate.Play();
						GameManager.Instance().SetBoosterTraj(number);
						gameObject.SetActive(false);
						Dictionary<string,string> parameters = new Dictionary<string,string>();
						parameters.Add("Level", GameManager.Instance().currentLevel.ToString());
						parameters.Add("Action", "Actived");
						parameters.Add("Type", "Trajectory");
						FlurryAnalytics.Instance().LogEvent("Booster", parameters, false);
					} else {
						EmptyAnimation();
					}
				break;
				case BoosterType.ALLCOLORS:
					// If the loaded bubble already has this special type, the press returns
					// silently, with no charge and no shake. The same check guards each
					// special-bubble case below.
					if(Shooter.Instance().currentBubble.bubbleType == BubbleType.AllColors)
					{
						return;
					}
					
					Shooter.Instance().MakeSpecial (BubbleType.AllColors);
					
					number--;
					UpdateBooster();
					PressAnimation();
					GameManager.Instance().SetBoosterAll(number);
					Dictionary<string,string> parameters2 = new Dictionary<string,string>();
					parameters2.Add("Level", GameManager.Instance().currentLevel.ToString());
					parameters2.Add("Action", "Actived");
					parameters2.Add("Type", "All Colors");
					FlurryAnalytics.Instance().LogEvent("Booster", parameters2, false);
				break;
				case BoosterType.ATOMBOMB:
					if(Shooter.Instance().currentBubble.bubbleType == BubbleType.AtomBomb)
					{
						return;
					}
					
					Shooter.Instance().MakeSpecial (BubbleType.AtomBomb);
					
					number--;
					UpdateBooster();
					PressAnimation();
					GameManager.Instance().SetBoosterAtom(number);
					Dictionary<string,string> parameters3 = new Dictionary<string,string>();
					parameters3.Add("Level", GameManager.Instance().currentLevel.ToString());
					parameters3.Add("Action", "Actived");
					parameters3.Add("Type", "ATOM BOMB");
					FlurryAnalytics.Instance().LogEvent("Booster", parameters3, false);
				break;
				case BoosterType.BOMB:
					if(Shooter.Instance().currentBubble.bubbleType == BubbleType.Bomb)
					{
						return;
					}
					
					Shooter.Instance().MakeSpecial (BubbleType.Bomb);
					
					number--;
					UpdateBooster();
					PressAnimation();
					GameManager.Instance().SetBoosterBomb(number);
				break;
				case BoosterType.LINEBOMB:
					if(Shooter.Instance().currentBubble.bubbleType == BubbleType.LineBomb)
					{
						return;
					}
					
					Shooter.Instance().MakeSpecial (BubbleType.LineBomb);
					
					number--;
					UpdateBooster();
					PressAnimation();

					GameManager.Instance().SetBoosterLine(number);
				break;
				// The pacman booster turns the current bubble into the EatColors type.
				case BoosterType.PACMAN:
					if(Shooter.Instance().currentBubble.bubbleType == BubbleType.EatColors)
					{
						return;
					}
					
					Shooter.Instance().MakeSpecial (BubbleType.EatColors);
					
					number--;
					UpdateBooster();
					PressAnimation();
					GameManager.Instance().SetBoosterPack(number);
				break;
			}
		} else {
			EmptyAnimation();
		}
	}	
	
	/// <summary>
	/// Count is written before the panel swap; at zero the empty panel shows.
	/// </summary>
	void UpdateBooster()
	{
		tkNumber.text = number.ToString();
		tkNumber.Commit();
		if (number > 0)
		{
			empty.SetActive(false);
			full.SetActive(true);
		}
		else
		{
			empty.SetActive(true);
			full.SetActive(false);
		}
	}
		
	void PressAnimation ()
	{
		// Grows to 1.2x over 0.25s. The second tween waits 0.25s and then scales back, so the
		// pulse takes 0.5s.
		LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.25f).setEase(LeanTweenType.easeSpring);
		LeanTween.scale(gameObject, Vector3.one, 0.25f).setEase(LeanTweenType.easeSpring).setDelay(0.25f);
	}
	
	void EmptyAnimation ()
	{
		if (!isAnimating)
		{
			// The three turns (-15, +30 and -15 degrees) cancel out. The button ends where it
			// started after 0.4s, when Reset re-arms the shake.
			LeanTween.rotateAround(gameObject, Vector3.forward, -15, 0.1f).setEase(LeanTweenType.easeInOutSine);
			LeanTween.rotateAround(gameObject, Vector3.forward, 30, 0.2f).setEase(LeanTweenType.easeInOutSine).setDelay(0.1f);
			LeanTween.rotateAround(gameObject, Vector3.forward, -15, 0.1f).setEase(LeanTweenType.easeInOutSine).setDelay(0.3f);
			
			LeanTween.delayedCall(0.4f, Reset);
			
			isAnimating = true;
		}
	}
	
	void Reset ()
	{
		isAnimating = false;
	}
	
	void Start ()
	{
		
	}

	void Update ()
	{	
		
	}



}
