/*
 * Moves a shot bubble every frame along its velocity and bounces it off the left and right bounds
 * by snapping it onto the shooter's wall lines. It then checks for contact with grid bubbles
 * within myEpsilon or for crossing the grid top. In open space a bubble past the screen top pops.
 * On contact, the bubble's type decides the outcome: bombs clear neighbours, AllColors chains with
 * the colours around it, EatColors eats through bubbles, and other types are handed to AddBubble.
 * Resolving paths remove only this component, leaving the GameBubble object behind.
 */
using UnityEngine;
using System;
using Lean;

public class MovingBubble : MonoBehaviour {

	/// <summary>
	/// Update scales this by smoothDeltaTime * 20, so the default (0,1) travels 20 world units per
	/// second upward.
	/// </summary>
	public Vector2 velocity						= new Vector2(0,1);
	GameBubble b;

	/// <summary>
	/// True only when this frame's bounce hit a side bound. EatColors ends its shot on any wall
	/// touch.
	/// </summary>
	bool touchedBounds;	
	Vector3 pos_screen;

	void Start() {
		b = gameObject.GetComponent<GameBubble>();
		// World y of the screen's top edge. Rising past it counts as leaving the play area.
		pos_screen = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,Camera.main.nearClipPlane));
	}

	public void SetVelocity(Vector2 pVelocity) {
		velocity = pVelocity;
	}

	void Update () { 
		touchedBounds = false;

		// The grid bounds are in grid-local space, so the position is converted before comparing.
		Vector3 pPos = GameGrid.Instance().gameObject.transform.InverseTransformPoint(transform.position);

		if (pPos.x < GameGrid.Instance().boundLeft) {
			touchedBounds = true;	
			// Moves back onto the left wall line where the last step crossed it, using the segment
			// from the position minus one velocity to the current position. Forcing x positive
			// sends the bubble rightward.
			Vector2 pPos2 = Misc.LineIntersectionPoint(Shooter.Instance().leftStart, Shooter.Instance().leftEnd, 
			                                           transform.position - (Vector3)velocity, transform.position);
			velocity.x = Mathf.Abs(velocity.x);							
			transform.position = pPos2;
		}
		else if (pPos.x > GameGrid.Instance().boundRight) {
			touchedBounds = true;		

			Vector2 pPos2 = Misc.LineIntersectionPoint(Shooter.Instance().rightStart, Shooter.Instance().rightEnd, 
			                                           transform.position - (Vector3)velocity, transform.position);
			
			// Mirror of the left case: x is forced negative so the bubble heads left.
			velocity.x = - Mathf.Abs(velocity.x);

			transform.position = pPos2;
		}
		Index pIndex;
		// Free flight means no grid bubble lies within myEpsilon and the bubble is still below the
		// grid top. Otherwise the else branch handles the contact, with pIndex naming the touched
		// cell.
		if (!GameGrid.Instance().IsCollidingOthers(gameObject.transform.position,  GameGrid.Instance().myEpsilon, out pIndex) && pPos.y < GameGrid.Instance().boundTop) {
			switch(b.bubbleType) {
				case BubbleType.Bomb:
				case BubbleType.AtomBomb:	
				case BubbleType.LineBomb:	
					// A bomb leaving the screen pops without a gravity check.
					if (transform.position.y > pos_screen.y) {
						b.Pop(100);
						GameGrid.Instance().NextBubble();
						DestroyImmediate(this);
						return;
					}
					break;
				case BubbleType.EatColors:	
					// EatColors also ends on any wall bounce this frame.
					if (transform.position.y > pos_screen.y || touchedBounds) {
						b.Pop(100);
						GameGrid.Instance().CheckGravity();
						GameGrid.Instance().NextBubble();
						DestroyImmediate(this);
						return;
					}
					break;
				default:	
					if (transform.position.y > pos_screen.y) {
						b.Pop(100);
						GameGrid.Instance().CheckGravity();
						GameGrid.Instance().NextBubble();
						DestroyImmediate(this);
						return;
					}
					break;
			}
			transform.position += (Vector3)velocity * Time.smoothDeltaTime * 20;
		}
		else {
			switch(b.bubbleType) {
				case BubbleType.LineBomb:	
					// Touching a Void bubble pops and unlists only that bubble. This shot keeps
					// flying, and the check repeats next frame.
					GameBubble b1 = GameGrid.Instance().GetGameBubbleFromList(pIndex);
					if (b1 != null && b1.bubbleType == BubbleType.Void) {
						b1.Pop(50);
						GameGrid.Instance().gameBubbleList.Remove(b1);
						return;
					}
					else {
						// The bubble is parented to the grid and snapped. The bonus is what
						// b.Pop(pos) and CheckGravity report, shown at the bubble.
						transform.parent = GameGrid.Instance().gameObject.transform;

						Index pos = GameGrid.Instance().GetSnapPosition(velocity, transform.position);
												
						int mulScore1 = 0;
						mulScore1 += b.Pop(pos);
						mulScore1 += GameGrid.Instance().CheckGravity();
						
						GUIManager.Instance().MakeBonus(mulScore1, b.transform.position);
						GameGrid.Instance().NextBubble();
						DestroyImmediate(this);
					}
					break;
				case BubbleType.AtomBomb:	
					GameBubble b2 = GameGrid.Instance().GetGameBubbleFromList(pIndex);
					if (b2 != null && b2.bubbleType == BubbleType.Void) {
						b2.Pop(50);
						GameGrid.Instance().gameBubbleList.Remove(b2);
						return;
					}
					else {
					transform.parent = GameGrid.Instance().gameObject.transform;
					
					Index pos1 = GameGrid.Instance().GetSnapPosition(velocity, transform.position);
					// Each non-monster bubble in the GetNeighbours and GetNeighboursBig cells is
					// unlisted, popped and counted. For example, 4 cleared plus 2 dropped by
					// CheckGravity gives a bonus of 5 + 1... that is, 6.
					Index[] pIndexArray = Misc.GetNeighbours(pos1);
					int mulScore2 = 0;
					for(int i = 0; i < pIndexArray.Length; i++) {
						GameBubble pBubbleTmp = GameGrid.Instance().GetGameBubbleFromList(pIndexArray[i]);
						if (pBubbleTmp != null && !pBubbleTmp.isBigMonster) {
							// The bubble is removed from the list before Pop, so later lookups and
							// the gravity check no longer see it.
							GameGrid.Instance().gameBubbleList.Remove(pBubbleTmp);
							pBubbleTmp.Pop(100);
							mulScore2 ++;
						}
					}
					Index[] pIndexArray2 = Misc.GetNeighboursBig(pos1);
					for(int i = 0; i < pIndexArray2.Length; i++) {
						GameBubble pBubbleTmp = GameGrid.Instance().GetGameBubbleFromList(pIndexArray2[i]);
						if (pBubbleTmp != null && !pBubbleTmp.isBigMonster) {
							GameGrid.Instance().gameBubbleList.Remove(pBubbleTmp);
							pBubbleTmp.Pop(100);
							mulScore2 ++;
						}
					}
					b.Pop(100);

					mulScore2 += GameGrid.Instance().CheckGravity();
					GUIManager.Instance().MakeBonus(mulScore2, b.transform.position);
					GameGrid.Instance().NextBubble();
					DestroyImmediate(this);
					}
					break;
				case BubbleType.Bomb:
					GameBubble b3 = GameGrid.Instance().GetGameBubbleFromList(pIndex);
					if (b3 != null && b3.bubbleType == BubbleType.Void) {
						b3.Pop(50);
						GameGrid.Instance().gameBubbleList.Remove(b3);
						return;
					}
					else {
					transform.parent = GameGrid.Instance().gameObject.transform;
					
					Index pos1 = GameGrid.Instance().GetSnapPosition(velocity, transform.position);
					// Bomb works like AtomBomb but clears only the direct neighbours.
					Index[] pIndexArray = Misc.GetNeighbours(pos1);
					int mulScore2 = 0;
					for(int i = 0; i < pIndexArray.Length; i++) {
						GameBubble pBubbleTmp = GameGrid.Instance().GetGameBubbleFromList(pIndexArray[i]);
						if (pBubbleTmp != null && !pBubbleTmp.isBigMonster) {
							GameGrid.Instance().gameBubbleList.Remove(pBubbleTmp);
							pBubbleTmp.Pop(100);
							mulScore2 ++;
						}
					}
					b.Pop(100);
					
					mulScore2 += GameGrid.Instance().CheckGravity();
					GUIManager.Instance().MakeBonus(mulScore2, b.transform.position);
					GameGrid.Instance().NextBubble();
					DestroyImmediate(this);
					}
					break;
				case BubbleType.AllColors:
					GameBubble b4 = GameGrid.Instance().GetGameBubbleFromList(pIndex);
					if (b4 != null && b4.bubbleType == BubbleType.Void) {
						b4.Pop(50);
						GameGrid.Instance().gameBubbleList.Remove(b4);
						return;
					}

					// A contact above the grid top just pops the bubble.
					if (pPos.y > GameGrid.Instance().boundTop) {
						b.Pop(100);
						GameGrid.Instance().NextBubble();
						DestroyImmediate(this);
						return;
					}

					// The bubble is placed without the usual match check. Then CheckChains runs
					// for each neighbouring non-monster bubble with that neighbour's own type, so
					// it can join any colour around it.
					Index posA= GameGrid.Instance().AddBubbleNoCheck(b, velocity, pIndex);
					Index[] myIndexArrayA = Misc.GetNeighbours(posA);
					int mulScoreB = 0;

					for(int i = 0; i < myIndexArrayA.Length; i++) {
						GameBubble b5 = GameGrid.Instance().GetGameBubbleFromList(myIndexArrayA[i]);
						if (b5 != null && !b5.isBigMonster) {
							mulScoreB += GameGrid.Instance().CheckChains(myIndexArrayA[i], b5.bubbleType);
						}
					}
					// If no chain formed, the AllColors bubble removes itself from the list and
					// pops.
					if (mulScoreB ==  0) {
						GameGrid.Instance().gameBubbleList.Remove(b);
						b.Pop(100);
					}
					
					mulScoreB += GameGrid.Instance().CheckGravity();
					GUIManager.Instance().MakeBonus(mulScoreB, b.transform.position);
					GameGrid.Instance().NextBubble();
					DestroyImmediate(this);
					break;
				case BubbleType.EatColors:	
					GameBubble b6 = GameGrid.Instance().GetGameBubbleFromList(pIndex);
					// EatColors eats one ordinary bubble per contact and keeps flying. A big
					// monster or a Brick stops it and pops it.
					if (b6 != null) {
						if (!b6.isBigMonster && b6.bubbleType != BubbleType.Brick) {
							b6.Pop(100);
							GameGrid.Instance().gameBubbleList.Remove(b6);
						}
						else {
							b.Pop(100);
							GameGrid.Instance().CheckGravity();
							GameGrid.Instance().NextBubble();
							DestroyImmediate(this);
							return;
						}
					}
					// Reaching the grid top ends the EatColors shot.
					if (pPos.y > GameGrid.Instance().boundTop) {
						b.Pop(100);
						GameGrid.Instance().CheckGravity();
						GameGrid.Instance().NextBubble();
						DestroyImmediate(this);
					}
					break;
				default:
					// Void bubbles are popped as in the other cases. In every other case AddBubble
					// places and resolves the shot, whether or not a bubble sits at pIndex.
					GameBubble b7 = GameGrid.Instance().GetGameBubbleFromList(pIndex);
					if (b7 != null) {
						if (b7.bubbleType == BubbleType.Void) {
							b7.Pop(50);
							GameGrid.Instance().gameBubbleList.Remove(b7);
							return;
						}
						GameGrid.Instance().AddBubble(b, velocity, pIndex);
						DestroyImmediate(this);
					}
					else {
						GameGrid.Instance().AddBubble(b, velocity, pIndex);
						DestroyImmediate(this);
					}
					break;
			}
		}

	}
}
