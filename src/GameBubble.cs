/*
 * Controls one grid bubble: its type, grid index and the container object that draws and pops it
 * through IContainer. In Start, bubbles of the multi-cell types put Helper bubbles into the extra
 * grid cells they cover. When touched, a RandomColor bubble replaces itself with a coloured bubble
 * and has the grid checked for matches. The Pop overloads and Gravity hand popping to the
 * container and usually destroy the object two seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBubble : MonoBehaviour {

	public BubbleType bubbleType;
	
	public GameObject container;

	public Index bubbleIndex;
	
	private IContainer myContainer;
	
	public bool isBigMonster;
	
	private Vector2 velocity = new Vector2(0,0);
	private float bounceFactor = 40.0f;

	public bool shootable = true;
	public bool throwable = true;
	
	void Awake() {
		// Needs container to be assigned and to hold a component that implements IContainer.
		myContainer = container.GetComponent(typeof(IContainer)) as IContainer;
	}
	
	void Start() {
		// spawn helpers for big bubbles
		if (bubbleType==BubbleType.Big01) {
			// Big01 fills every neighbouring cell; the triangle and Line4 types fill two or three
			// cells at fixed offsets.
			Index[] n = Misc.GetNeighbours(bubbleIndex);
			for (int i=0;i<n.Length;i++) {
				GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[i]);		
			}
			
		}
		if (bubbleType==BubbleType.TriangleDown) {
			Index[] n = new Index[2];
			n[0] = Misc.GetNeighbour(bubbleIndex,-1,-1);
			n[1] = Misc.GetNeighbour(bubbleIndex,-1,0);
			
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[0]);		
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[1]);		
		}
		if (bubbleType==BubbleType.TriangleUp) {
			Index[] n = new Index[2];
			n[0] = Misc.GetNeighbour(bubbleIndex,+1,0);
			n[1] = Misc.GetNeighbour(bubbleIndex,+1,-1);
			
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[0]);		
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[1]);		
		}
		if (bubbleType==BubbleType.Line4) {
			Index[] n = new Index[3];
			n[0] = Misc.GetNeighbour(bubbleIndex,0,1);
			n[1] = Misc.GetNeighbour(bubbleIndex,0,2);
			n[2] = Misc.GetNeighbour(bubbleIndex,0,3);	
		
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[0]);		
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[1]);		
			
			GameGrid.Instance().MakeGameBubble(BubbleType.Helper,n[2]);		
		}
	}
	
	void Update() {
	}
	
	public void AddForce(Vector2 pForce) {
		
		if (shootable) {
			// Moves the container by the force over 0.1 s, then back to local origin over the next
			// 0.1 s. This assumes the container rests at local zero.
			LeanTween.moveLocal(container,container.transform.localPosition+ new Vector3(pForce.x,pForce.y,0), 0.1f).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocal(container,Vector3.zero, 0.1f).setEase(LeanTweenType.easeInSine).setDelay(0.1f);
		}
	}
	
	public void OnAdd() {
	}
	
	public void OnTouched() {
		
		MasterAudio.PlaySoundAndForget("Hit");
		
		switch (this.bubbleType) {
			case BubbleType.RandomColor: 
				// Taken out of gameBubbleList before the new bubble is made, because this object
				// is destroyed at the end of this case.
				GameGrid.Instance().gameBubbleList.Remove(this);
				List<BubbleType> bt = GameGrid.Instance().GetAllTypes();
				// If the grid reports no types, one of eight fixed colours is chosen instead.
				if (bt.Count<1) {
					bt.Add(BubbleType.Blue);
					bt.Add(BubbleType.Green);
					bt.Add(BubbleType.Magenta);
					bt.Add(BubbleType.Orange);
					bt.Add(BubbleType.Pink);
					bt.Add(BubbleType.Purple);
					bt.Add(BubbleType.Red);
					bt.Add(BubbleType.Yellow);
				}
				
				
				int r = Random.Range(0,bt.Count);
				GameBubble g = GameGrid.Instance().MakeGameBubble(bt[r],this.bubbleIndex);
				
				GameGrid.Instance().CheckGrid(g,new Vector2(1,1),this.bubbleIndex,false);
				DestroyImmediate(this.gameObject);
				break;
			case BubbleType.One: 
				
				break;
			case BubbleType.Void: 
				
				break;
		}
	}
	
	public void Pop() {
		
	}
	
	public void Pop(int pScore) {
		myContainer.PopBubble(pScore);
		// The two-second delay leaves time for the container's pop to play before the object is
		// removed.
		LeanTween.delayedCall(2.0f,OnFinished);
	}
	
	/// <summary>
	/// Unlike Pop, this does not schedule destruction.
	/// </summary>
	public void FinalBonus(int pScore) {
		myContainer.PopBubble(pScore);
	}
	
	public int Pop(Index pIndex) {
		
		// Returns whatever value the container's PopBubble gives for this index.
		int i = myContainer.PopBubble(pIndex);
		
		
		LeanTween.delayedCall(2.0f,OnFinished);
		
		return i;
	}
	
	public void OnFinished () {
	
			DestroyImmediate(gameObject);
		
	}
	
	public void Gravity(int pScore) {
		
		switch (bubbleType) {
			case BubbleType.Helper: 
				// Helpers have no pop of their own and are removed at once.
				DestroyImmediate(gameObject);
				break;
			default:
				if (isBigMonster) {
					// A big monster is unparented before it is popped.
					transform.parent = null;
				}
				
				LeanTween.delayedCall(2.0f,OnFinished);
				myContainer.PopBubble(pScore);
				break;
			}
	}
	
	
}
