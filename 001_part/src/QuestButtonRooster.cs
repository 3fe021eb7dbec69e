/*
 * Builds a rows-by-cols grid of copies of goRoosterObject under goTargetMenu on awake, spaces them
 * out, numbers them in row-major order and passes that number to components on each copy's first
 * child. The number sets the label text, the material and the quest or list index used by
 * Click3DButton_Quest, Info3DTextHighscore and the online highscore readers. OnDrawGizmos previews
 * the same offsets in the editor. DestroyRoosterObjects removes every copy in the array that
 * CreateRoosterObjects filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestButtonRooster : MonoBehaviour
{
	public int rows;
	public int cols;
	public GameObject goTargetMenu;
	public GameObject goRoosterObject;
	public MenuSetType menuTypeToGoTo;
    /// <summary>
    /// Despite its name, this is the horizontal step between columns. distanceBetweenMenus is the
    /// vertical step between rows.
    /// </summary>
    public float distanceBetweenMenusRows;
    public float distanceBetweenMenus = 1.0f;
    public float resize = 1.0f;
    /// <summary>
    /// Holds one material per counter value. Counters past the end of the list fall back to the
    /// first entry.
    /// </summary>
    public List<Material> MaterialsForObjects;
    public bool bObjectsAlwaysVisible = false;

	private GameObject[,] arr_Questbuttons;

	void Awake()
	{
        // Zero counts as unset, so columns then use the row spacing.
        if (distanceBetweenMenusRows == 0)
        {
            distanceBetweenMenusRows = distanceBetweenMenus;
        }
		CreateRoosterObjects();
	}
	
	/// <summary>
	/// Expects CreateRoosterObjects to have filled the array using the same rows and cols.
	/// </summary>
	void DestroyRoosterObjects()
	{
		for(int index_row = 0; index_row < rows; index_row++ )
		{
			for(int index_col = 0; index_col < cols; index_col++) 
			{
				Destroy(arr_Questbuttons[index_row, index_col].gameObject);
			}
		}
	}

    void OnDrawGizmos()
    {
        for (int index_row = 0; index_row < rows; index_row++)
        {
            for (int index_col = 0; index_col < cols; index_col++)
            {
                Gizmos.color = Color.blue;
                // Marks each slot at the offset that CreateRoosterObjects uses, relative to this
                // transform, with the cube size scaled by resize.
                Gizmos.DrawWireCube(transform.TransformPoint(new Vector3(distanceBetweenMenusRows * index_col, -distanceBetweenMenus * index_row, 0.0f)), new Vector3(1.0f, 1.0f,1.0f) * 0.1f * resize);
            }
        }
    }
	
	void CreateRoosterObjects()
	{
        // The counter runs row-major, so slot (row, col) gets row*cols+col. For example, with 3
        // columns, row 1 col 2 gets 5.
        int counter = 0;
        arr_Questbuttons = new GameObject[rows, cols];
		for(int index_row = 0; index_row < rows; index_row++ )
		{
			for(int index_col = 0; index_col < cols; index_col++) 
			{
				// Each copy spawns at this object's position with the menu's rotation. It is then
				// parented so the offset below applies in the menu's local space.
				arr_Questbuttons[index_row, index_col] = Instantiate(goRoosterObject, transform.position, goTargetMenu.transform.rotation) as GameObject;
				arr_Questbuttons[index_row, index_col].transform.parent = goTargetMenu.transform;
                arr_Questbuttons[index_row, index_col].transform.localScale *= resize;
                // If scaling leaves a zero scale, the menu's realScale times resize is used
                // instead.
                if (arr_Questbuttons[index_row, index_col].transform.localScale == Vector3.zero)
                {
                    arr_Questbuttons[index_row, index_col].transform.localScale = goTargetMenu.GetComponent<GUIMenu>().realScale * resize;
                }
				Vector3 tempVec = arr_Questbuttons[index_row, index_col].transform.localPosition;
                // Example: a column step of 1.5 and a row step of 1 place row 2, col 1 at +1.5 x
                // and -2 y from the spawn position.
                arr_Questbuttons[index_row, index_col].transform.localPosition = tempVec + new Vector3(distanceBetweenMenusRows * index_col, -distanceBetweenMenus * index_row, 0.0f);

                if (arr_Questbuttons[index_row, index_col].GetComponentInChildren<TextMesh>())
                {
                    arr_Questbuttons[index_row, index_col].GetComponentInChildren<TextMesh>().text = counter.ToString();
                }
				
				if(arr_Questbuttons[index_row, index_col].GetComponentInChildren<MeshFilter>() && MaterialsForObjects.Count > 0)
				{
                    // Example: with 2 materials, counter 3 gets material 0.
                    if (counter > (MaterialsForObjects.Count - 1))
                    {
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).renderer.material = MaterialsForObjects[0];
                    }
                    else
                    {
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).renderer.material = MaterialsForObjects[counter];
                    }
				}
                if (goTargetMenu.GetComponent<GUIMenu>())
                {
                    // Only the first child is registered as a menu part, and the components below
                    // are read from that child.
                    goTargetMenu.GetComponent<GUIMenu>().AddMenuPart(arr_Questbuttons[index_row, index_col].transform.GetChild(0).gameObject);
                }
                if (arr_Questbuttons[index_row, index_col].transform.GetChild(0) != null)
                {
                    arr_Questbuttons[index_row, index_col].transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("NoImageEffects");
                    if (arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Click3DButton_Quest>())
                    {
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Click3DButton_Quest>().MenuToGoTo = menuTypeToGoTo;
                        // The quest number is the zero-based counter, and levelToChoose is set to
                        // -1 for every button.
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Click3DButton_Quest>().questToChoose = counter;
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Click3DButton_Quest>().levelToChoose = -1;
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Click3DButton_Quest>().bAlwaysVisible = bObjectsAlwaysVisible;
                    }
                    if (arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Info3DTextHighscore>())
                    {
                        // This reader gets the one-based counter+1, while the two online readers
                        // below get the zero-based counter.
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Info3DTextHighscore>().index = counter + 1;
                        arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<Info3DTextHighscore>().bAlwaysVisible = bObjectsAlwaysVisible;
                    }
					
					if(arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<InfoHighscoreOnlineBoolean>())
					{
						arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<InfoHighscoreOnlineBoolean>().index = counter;
					}
					
					if(arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<InfoHighscoreOnline>())
					{
						arr_Questbuttons[index_row, index_col].transform.GetChild(0).GetComponent<InfoHighscoreOnline>().index = counter;
					}
					
                }			

                counter++;
			}
		}
	}
	
	void Update()
	{
	}
}
