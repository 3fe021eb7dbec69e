/*
 * Holds a list of paper balls and, while it holds more than fMaxBalls, destroys the oldest one. It
 * removes at most one per frame. Example: with 7 balls and a limit of 5, it takes two frames to
 * trim the list.
 */
using System.Collections.Generic;

using UnityEngine;

public class PaperballManager : MonoBehaviour
{
	public float count;

	public float fMaxBalls = 5f;
	
	private List<PaperBall> paperballList;

	private void Start()
	{
		this.paperballList = new List<PaperBall>();
	}

	private void Update()
	{
		this.CheckPaperballListLength();
	}

	public void AddBallToList(PaperBall ball)
	{
		this.paperballList.Add(ball);
	}

	private void CheckPaperballListLength()
	{
		if (this.paperballList.Count > this.fMaxBalls)
		{
			this.paperballList[0].DestroyMe();
			this.paperballList.RemoveAt(0);
		}
	}

	public void RemoveBallFromList(PaperBall ball)
	{
		this.paperballList.Remove(ball);
	}
}
