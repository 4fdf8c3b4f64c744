/*
 * Plays its sprite animation each time the pool spawns it. Despawn returns it to the "Trajectory"
 * pool.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{	
	public tk2dSpriteAnimator animation;
	
	void OnSpawned ()
	{
		animation.Play();
	}

	void Start ()
	{
		
	}

	void Despawn()
	{
		PathologicalGames.PoolManager.Pools["Trajectory"].Despawn(transform);
	}

	void Update ()
	{	
		
	}



}
