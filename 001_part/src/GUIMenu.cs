/*
 * One menu screen, built from parts inherited from BaseGUIObject. It tags and names itself by its
 * menu type and is shown or hidden on request from GUIManager. With bFades set, it starts at zero
 * scale, grows to its authored scale while active and shrinks back to zero while inactive. On
 * reaching zero it disables its parts and notifies the manager. Without fading, it switches
 * immediately.
 */
using UnityEngine;

public class GUIMenu : BaseGUIObject 
{
	public MenuSetType MenuType;
	public AnimationClip animToReachThisMenu = null;
	public Vector3 realScale = new Vector3();
	
	private bool bIsActiveMenu = false;
	public bool isScalingUp = false;
	public bool bFades = true;
	
	protected override void AdditionalAwakeInit()
	{
		base.AdditionalAwakeInit();
		// The tag is how GUIManager finds menus by tag.
		this.gameObject.tag = "menu";
		
		this.name = this.MenuType + "";
		// The authored scale is kept as the growth target before the scale may be set to zero
		// below.
		realScale = transform.localScale;
		
		// A menu in a scene without a GUIManager destroys itself.
		if(!(GameObject.FindObjectOfType(typeof(GUIManager)) as GUIManager))
		{
			print(this.name + "I DESTROY MYSELF");
			Destroy(this.gameObject);
		}
		
		if(!bFades) return;
		
			transform.localScale = Vector3.zero;
	}
	

	public bool IsRealScale()
	{
		return transform.localScale == realScale;
	}


	protected override void CreateMyAssets()
	{
		
		base.CreateMyAssets();
		
		RenameMyMenuParts();
	}
	
	private void RenameMyMenuParts()
	{
		int i = 0;
		foreach(GameObject curMenuPart in menuParts)
		{
			if(curMenuPart != null)
			{
				if(curMenuPart.GetComponent<BaseGUIObject>())
				{
					if(!curMenuPart.GetComponent<BaseGUIObject>().bOverrideAlwaysVisible)
					{
						// Parts take the menu's bAlwaysVisible setting unless they opt out with
						// bOverrideAlwaysVisible.
						curMenuPart.GetComponent<BaseGUIObject>().bAlwaysVisible = bAlwaysVisible;
					}
					curMenuPart.GetComponent<BaseGUIObject>().parentMenu = this.gameObject;
				}
				
				if(curMenuPart.tag == "button")
				{
					// The index counts only non-null parts, so the third non-null part of a
					// QuestMenu, if tagged button, becomes QuestMenu_button2.
					curMenuPart.name = this.name + "_button"+i;
				}
				else if(curMenuPart.tag == "menuplane")
				{
					curMenuPart.name = this.name + "_menuplane"+i;
				}
				else
				{
					curMenuPart.name = this.name + "_part" + i;
				}
				i++;
			}
		}
	}
	
	public void AddMenuPart(GameObject tAddMenuPart)
	{
		menuParts.Add(tAddMenuPart);
	}
	
	public override void SetActive(bool t_bActive)
	{
		base.SetActive(t_bActive);
		bIsActiveMenu = t_bActive;
	}

	
	public void SetActiveByType(MenuSetType t_CompareMenuType)
	{
		if(this.MenuType == t_CompareMenuType)
		{
			bIsActiveMenu = true; 

				SetAllMenusActive(true);
		}

	}
	
	public void SetInactiveByType(MenuSetType t_CompareMenuType)
	{
		if(this.MenuType != t_CompareMenuType)
		{
			// A non-fading menu that stops being active tells the manager at once, because no
			// shrink animation will do it later.
			if(bIsActiveMenu && !bFades)
			{
				SendFinishedScalingDown();
			}
			bIsActiveMenu = false;

			if(!bFades)
				SetAllMenusActive(false);

		}
	}
	
	private void SendFinishedScalingDown()
	{
		if(GameObject.FindObjectOfType(typeof(GUIManager)) as GUIManager)
			(GameObject.FindObjectOfType(typeof(GUIManager)) as GUIManager).SendFinishedScaling();
	}
	
	public string GetAnimation(MenuSetType t_MenuSetType)
	{
		if(t_MenuSetType == MenuType && animToReachThisMenu != null)
		{
			return animToReachThisMenu.name;
		}
		
		return "none";
	}
	
	
	protected override void SetAllMenusActive(bool t_Value)
	{
		if(MenuType == MenuSetType.LoadingScreen && MenuType == MenuSetType.HUD)
			print(name + menuParts.Count + t_Value);
		base.SetAllMenusActive(t_Value);
	}
	
	protected override void GoForUpdate()
	{
		base.GoForUpdate();
		
		if(!bFades) return;
		

			if(bIsActiveMenu)
			{
				// Each frame adds realScale times twice the alternative delta time. With a delta
				// of 0.05, that is 10% per frame, so full size takes about ten frames. The step
				// that would reach or pass full size sets the scale to exactly realScale.
				if(transform.localScale.magnitude < realScale.magnitude)
				{
					float mult_time = 100;
					mult_time = SingletonBootstrap.GetSingletonTransit().GetAlternativeDeltaTime()*2;

					Vector3 newScale = transform.localScale + new Vector3(realScale.x * mult_time, realScale.y  * mult_time, realScale.z * mult_time );
					if(newScale.magnitude >= realScale.magnitude)
					{
						if(transform.localScale.magnitude != realScale.magnitude)
						{
							isScalingUp = false;
							transform.localScale = realScale;
						}
					}
					else
					{
						if(transform.localScale.magnitude != realScale.magnitude)
						{
						isScalingUp = true;
						transform.localScale = newScale;
						}
					}
				}
			}
			else if(!bIsActiveMenu && bFades)
			{
				// Shrinking continues while any axis is still positive.
				if(transform.localScale.x > 0 || transform.localScale.y > 0 || transform.localScale.z > 0)
				{
					float mult_time = 100;
					mult_time = SingletonBootstrap.GetSingletonTransit().GetAlternativeDeltaTime()*2;

					Vector3 newScale = transform.localScale - new Vector3(realScale.x * mult_time, realScale.y  * mult_time, realScale.z * mult_time );
					// All axes must stay positive; otherwise the scale is set to zero, the parts
					// are disabled and the manager is told.
					if((newScale.x > 0) && (newScale.y > 0) && (newScale.z > 0))
					{
					transform.localScale = newScale;
					}
					else
					{
						transform.localScale = new Vector3(0,0,0);
						SetAllMenusActive(false);
						SendFinishedScalingDown();
					}
				}
				else if (transform.localScale.x < 0)
				{
					if (transform.localScale.y < 0)
					{
						if (transform.localScale.z < 0)
						{
							transform.localScale = new Vector3(0, 0, 0);					
							SetAllMenusActive(false);
						}
					}
				}
			}
	}
	
	public bool GetIsActiveMenu()
	{
		return bIsActiveMenu;
	}
	
	private void OnDrawGizmos()
	{
	}
}
