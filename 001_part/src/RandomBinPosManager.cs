/*
 * Collects every PossibleBinPos in Awake and sorts them by the two-digit number ending each name.
 * It then hands out spot indices to MoveToRandomPos and tracks use through each spot's bOccupied
 * flag. Start removes the component unless XmlDataManager reports bin movement for the current
 * quest. The linear choice walks forward from the current index with wrap-around. The random
 * choice picks uniformly among free spots other than the current one. When an index fails the
 * bounds check, or no spot qualifies, the given index comes back unchanged with a warning.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomBinPosManager : MonoBehaviour 
{
	private bool isBinMovingForThisLevel;
	
	public List<PossibleBinPos> possibleBinPositions = new List<PossibleBinPos>();
	
	public bool dontMindOverlapping = false;
	
	public bool isRandomlyMoving = true;
	
	public float delayToSwitchPos = 1;
	
		

	void Awake () 
	{
		
		PossibleBinPos[] tmpPositions = FindObjectsOfType (typeof (PossibleBinPos)) as PossibleBinPos[];
		// Copies the found array into the list before sorting it.
		possibleBinPositions = new List<PossibleBinPos>(tmpPositions); //saves reference to some values which stay unchanged
		SortList();
	}
	
	
	
	void Start()
	{
		
		XmlDataManager tmpXmlData = FindObjectOfType (typeof (XmlDataManager)) as XmlDataManager;
		
		if (tmpXmlData != null) {
			
			Quest m_tempQuest = tmpXmlData.GetQuestInLevel (SingletonBootstrap.GetSingletonTransit().GetQuest(), SingletonBootstrap.GetSingletonTransit().GetLevel());
			isBinMovingForThisLevel = m_tempQuest.BinMoveActive;		
			
		} else {
			
			isBinMovingForThisLevel = false;		
		}
		
		if (!isBinMovingForThisLevel) {
			
			Debug.LogWarning ("Destroy RandomPositionManager!");
			Destroy (GetComponent<RandomBinPosManager>());
		} else {
			
		}
	}
	
	

	
	/// <summary>
	/// For each index i it moves element i in front of the first element with a larger suffix.
	/// Names shorter than two characters, or not ending in digits, throw.
	/// </summary>
	void SortList()
	{
	 	for(int i=0; i<possibleBinPositions.Count; i++)
		{			
			for(int j=0; j<possibleBinPositions.Count; j++)
			{																
				PossibleBinPos s = possibleBinPositions[i];
				PossibleBinPos d = possibleBinPositions[j];
					
				int a = int.Parse( s.gameObject.name.Substring(s.gameObject.transform.name.Length-2, 2) );
				int b = int.Parse( d.gameObject.name.Substring(d.gameObject.transform.name.Length-2, 2) );
					
				//search before insert because of the index is moved	
						
				if(a < b && a != b)
				{
					possibleBinPositions.Remove(s);
					possibleBinPositions.Insert(j, s);
					break;
				}
				
			}
		}
	}	
	
	
	
	public void OccupyBinPos(int oldindex, int newIndexToOccupy)
	{		
		// Frees the old spot and marks the new one only when both indices pass
		// hlp.IsIndexOutOfBounds.
		if(hlp.IsIndexOutOfBounds(oldindex,  possibleBinPositions.Count-1) == false && hlp.IsIndexOutOfBounds(newIndexToOccupy, possibleBinPositions.Count) == false )
		{
			possibleBinPositions[oldindex].bOccupied = false;
			possibleBinPositions[newIndexToOccupy].bOccupied = true;
		}
	}
	
	
	
	public int GetNextLinearBinPos(int index)
	{	
		
		if(hlp.IsIndexOutOfBounds(index, possibleBinPositions.Count-1))
		{
			Debug.LogWarning("INDEX IS OUT OF BOUNDS!");
			return index;
		}
		
		
		//wrap around to restart from the beginning after reaching the end of the list
		
		for(int i=0; i<possibleBinPositions.Count; i++)
		{				
			// Example: with 5 spots and index 3, the candidates are 3 (skipped), 4, 0, 1, 2.
			int tmp = (i + index);
				
			if(tmp > possibleBinPositions.Count-1 )				
				tmp -= possibleBinPositions.Count;	
			
			
			
			if (tmp != index)
			{
				// The first free candidate wins. With dontMindOverlapping the next candidate is
				// returned even if occupied.
				if(possibleBinPositions[tmp].bOccupied == false && dontMindOverlapping == false)
					return tmp;
				else if(dontMindOverlapping == true)
					return tmp;
				
			}
		}				
		
			Debug.LogWarning("LIN ERROR, RETURNING OLD INDEX: " + index);
			return index;
	}
	
	
	
	public int GetNextRandomBinPos(int index)
	{
		
		
		if (hlp.IsIndexOutOfBounds(index, possibleBinPositions.Count-1 ))
		{
			Debug.LogWarning("INDEX IS OUT OF BOUNDS!");
			return index;
		}
					
		List<PossibleBinPos> notOccupied = new List<PossibleBinPos>();

		
		//put in a second list to only have the available positions for random getting
		for(int i=0; i<possibleBinPositions.Count; i++)
		{
		
			if(i != index && possibleBinPositions[i].bOccupied == false)
				notOccupied.Add(possibleBinPositions[i]);
			
		}
		
		
		//select random bin pos
		if(notOccupied.Count >= 1)
		{			
			int tmpIndex = UnityEngine.Random.Range(0, notOccupied.Count);	
			print("RND handing out spot nbr" +possibleBinPositions.IndexOf(notOccupied[tmpIndex]));
			// Maps the chosen spot back to its index in the full sorted list.
			return possibleBinPositions.IndexOf( notOccupied[ tmpIndex ] );		
		}
		else
		{
			Debug.LogWarning("There is no random spot left to give!");
			return index;
		}
	}
	
	
	
	public bool IsBinMoving()
	{
		return isBinMovingForThisLevel;
	}
	
	
	void Update()
	{

	}
	
	public int GetPossibleBinPosLength()
	{		
			return possibleBinPositions.Count;	
	}
	
	
	public PossibleBinPos GetPossibleBinPos(int index)
	{
		
		if(hlp.IsIndexOutOfBounds(index, possibleBinPositions.Count-1))	
			return possibleBinPositions[0];
		
		return possibleBinPositions[index];
	}
	
}
