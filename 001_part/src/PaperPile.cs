/*
 * Removes paper-ball objects from the end of objectsInPile so the pile shows one fewer ball for
 * each call, starting from the quest's maximum ammo count.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaperPile : BaseHelperObject
{
	public List<GameObject> objectsInPile;

	private int maxBallsToDisplay;
	private int shotAmmo;

	protected override void CreateMyAssets ()
	{
		base.CreateMyAssets();
		this.maxBallsToDisplay = this.questData.AmmoMaxShots;
		UpdateBallPile();
	}
	
	private void CorrectPaperCount()
	{
		if(maxBallsToDisplay <= 0 || SingletonBootstrap.GetSingletonTransit().GetIsEndlessGame())
			return;

		// Trims from the end down to maxBallsToDisplay - shotAmmo. For example, with AmmoMaxShots
		// 5 and 7 objects, the first call leaves 5 and the next call leaves 4. When max is zero or
		// below, or the game is endless, this returns early and shotAmmo does not advance.
		while(objectsInPile.Count > maxBallsToDisplay - this.shotAmmo && objectsInPile.Count > 0)
		{
			Destroy (objectsInPile[objectsInPile.Count - 1]);
			objectsInPile.RemoveAt(objectsInPile.Count-1);
		}
		this.shotAmmo++;
	}
		
	public void UpdateBallPile()
	{
		CorrectPaperCount();
	}

}
