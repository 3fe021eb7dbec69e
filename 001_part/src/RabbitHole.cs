/*
 * Every intervalSeconds of real time, knocks down one randomly chosen bin out of the list and
 * stands the previous one back up, by playing the BinFallDown and BinStandUp clips on each child
 * of the bin that has them. Start sets every bin upright and picks a random starting bin, which
 * stays standing. Update waits 3 seconds before the first switch and uses intervalSeconds after
 * that.
 */
using UnityEngine;
using System.Collections.Generic;
public class RabbitHole : MonoBehaviour {
	
	public float intervalSeconds;
	public List<GameObject> bins;

	private int _currentBinIndex;
	private double _lastInterval;
	private float _updateInterval = 3;
	
	private void Start()
	{
		// Real time is used, so the timer keeps counting while Time.timeScale is below 1.
		_lastInterval = Time.realtimeSinceStartup;
		_currentBinIndex = Random.Range(0, bins.Count);
		if(_currentBinIndex == bins.Count)
			_currentBinIndex = bins.Count-1;
		
		
		for(int i = 0; i< bins.Count; i++)
		{
			for(int j = 0; j< bins[i].transform.childCount; j++)
			{
				if(bins[i].transform.GetChild(j).animation != null && bins[i].transform.GetChild(j).animation.GetClip("BinStandUp"))
					bins[i].transform.GetChild(j).animation.Play("BinStandUp",PlayMode.StopSameLayer);		
			}
		}
	}
	
	private void Update()
	{
		// Switching only happens when timeScale is exactly 1. At 0, or at a near-zero value, bins
		// stay as they are, but real time keeps accumulating, so a switch can fire on the first
		// running frame.
		if(Time.timeScale == 1.0f)
		{
			float timeSinceStartup = Time.realtimeSinceStartup;
			if(timeSinceStartup > _lastInterval + _updateInterval)
			{
				_updateInterval = intervalSeconds;
				_lastInterval = timeSinceStartup;
				//change bin places here:
				changeBin();
			}
		}
	}

	
	private void changeBin()
	{
		// With more than one bin, the loop re-rolls until the index differs. With a single bin,
		// old and new are the same, so that bin stands up and is then told to fall.
		int oldBinIndex = _currentBinIndex;
		//get new bin
		while(_currentBinIndex == oldBinIndex && bins.Count > 1)
		{
			_currentBinIndex = Random.Range(0, bins.Count);
			if(_currentBinIndex == bins.Count)
				_currentBinIndex = bins.Count-1;
		}
		//animation: stand the old bin up
		for(int i = 0; i< bins[oldBinIndex].transform.childCount; i++)
		{
			if(bins[oldBinIndex].transform.GetChild(i).animation != null && bins[oldBinIndex].transform.GetChild(i).animation.GetClip("BinStandUp"))
				bins[oldBinIndex].transform.GetChild(i).animation.Play("BinStandUp",PlayMode.StopSameLayer);
		}

		//animation: let the new bin fall down
		for(int i = 0; i< bins[_currentBinIndex].transform.childCount; i++)
		{
			if(bins[_currentBinIndex].transform.GetChild(i).animation != null && bins[_currentBinIndex].transform.GetChild(i).animation.GetClip("BinFallDown"))
				bins[_currentBinIndex].transform.GetChild(i).animation.Play("BinFallDown",PlayMode.StopSameLayer);	
		}
	}
}
