/*
 * Draws a software mouse cursor as a small GUI window that follows the pointer, and hides the
 * system cursor outside the editor. Update turns drawing off in the in-game HUD outside the
 * tutorial. WindowLoop picks the cursor style from isOver, the left mouse button and the collider
 * under the mouse.
 */
using UnityEngine;

public class cursor_514_b : MonoBehaviour
{		
	private GUIManager guimanager;
	public bool isOver = false;	
	public GUIStyle CursorNormal = new GUIStyle();
	public GUIStyle CursorOverMenu = new GUIStyle();
	public GUIStyle CursorPressed = new GUIStyle();
	public GUIStyle GroundStyle = new GUIStyle();
	/// <summary>
	/// Cursor size in GUI pixels, used for the window and for each label.
	/// </summary>
	int CursorScale = 50;
		
	public Rect windowRect = new Rect(20, 20, 120, 50);	

	bool mouseActive = true;	
	Vector2 mousePos = Vector2.zero;

	void Start()
	{		
		if(!Application.isEditor)
			Screen.showCursor = false;
		
		guimanager = FindObjectOfType(typeof(GUIManager)) as GUIManager;
	}
	
	void Update()
	{
        if (SingletonBootstrap.GetSingletonTransit())
        {
            // Cursor drawing stops only when all three conditions hold: not in the tutorial, in
            // game, and the HUD menu active.
            if (!SingletonBootstrap.GetSingletonTransit().IsTutorial() && SingletonBootstrap.GetSingletonTransit().GetIsInGame() && guimanager.GetActualMenu() == MenuSetType.HUD)
            {
                mouseActive = false;
            }
            else
            {
                mouseActive = true;
            }
        }     
	}

	void OnGUI()
	{
		if(mouseActive == true)
		{
			// Window id 500 is placed one pixel right of and below the pointer, and it is brought
			// to the front on every OnGUI call.
			windowRect = GUI.Window(500, new Rect(Event.current.mousePosition.x + 1, Event.current.mousePosition.y + 1, CursorScale , CursorScale), WindowLoop, string.Empty, GroundStyle);
			GUI.BringWindowToFront(500);
		}
	}
	
	
	void WindowLoop(int ID)
	{
		Collider hit = GetTagOfObjectUnderCurrentMousePosition();
		
		// This class never sets isOver. When it is true, it takes priority over the hover and
		// press styles.
		if(isOver == true)
        {          						
			GUI.Label(new Rect(0, 0, CursorScale, CursorScale), string.Empty, CursorOverMenu);
			return;
        }	
		else if(hit == null)
		{
			//Nothing to do here
		}
		else
		{
			string tagOfObject = hit.tag;		
			
			// The hover highlight needs a "button" tag, no left button held, and the object's
			// Click3DButton being active.
			if(tagOfObject == "button" && !Input.GetMouseButton(0) && hit.gameObject.GetComponent<Click3DButton>().bActive == true)
			{			
				//There should be a highlight 
				GUI.Label(new Rect(0, 0, CursorScale, CursorScale), string.Empty, CursorOverMenu);
				return;
			}
		}

			
		//Pressed Highlight
		if(Input.GetMouseButton(0))
			GUI.Label(new Rect(0, 0, CursorScale, CursorScale), string.Empty, CursorPressed);
		else
			GUI.Label(new Rect(0, 0, CursorScale, CursorScale), string.Empty, CursorNormal);
	}
	
	
    /// <summary>
    /// Returns the hit collider, not its tag, or null when the ray hits nothing.
    /// </summary>
    Collider GetTagOfObjectUnderCurrentMousePosition()
    {
		RaycastHit hit;

    	Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);		

        Physics.Raycast(Camera.mainCamera.transform.position, ray.direction, out hit, Mathf.Infinity);
		
		if(hit.collider == null)
			return null;
        
		return hit.collider;
    }
}
