using UnityEngine;
using System.Collections;
using System;

public class ShuffleBag : MonoBehaviour 
{
	
	private System.Collections.ArrayList arr_shuffleNumbers = new System.Collections.ArrayList();
	
	void Start () 
	{	
		
	}

	
	public void Add (float newNumber, int countOfNumberInBag)
	{
		
		for (int i=0; i<countOfNumberInBag+1; i++) 
		{//put in some more than just 1 time
			
			arr_shuffleNumbers.Add (newNumber);
		}
		
	}
	
	
		
	public float GetNumber()
	{	

		
		if( arr_shuffleNumbers.Count < 1 )
				return 0;
		
				
		//get a random number from the bag
		int tmpIndex = UnityEngine.Random.Range(0, arr_shuffleNumbers.Count);	
		
	  	
		return (float)arr_shuffleNumbers[tmpIndex] ;
	}
	
	
	
	void Update () 
	{
	
	}
}
