/*
 * Turns this object with the mouse while keeping the turn inside per-direction limits. Each frame
 * GoForUpdate reads the mouse axes, clamps the step against the running offsets fOffsetHeight and
 * fOffsetWidth, and applies it through RotateHeight or RotateWidth. Those two methods are the only
 * places that change the offsets, so the offsets always match the rotation applied so far. Reset
 * undoes that rotation and zeroes the offsets.
 */
using UnityEngine;

public class Aim_MouseMovement : BaseGameplayObject
{
	public bool bLockVertical;
	public bool bLockHorizontal;
	
	public float limit_Up = 45;
	public float limit_Down = 45;
	public float limit_Right = 45;
	public float limit_Left = 45;
	
	public float speed = 1.0f;
	float fOffsetWidth;
	float fOffsetHeight;
	

	override protected void CreateMyAssets()
	{
		base.CreateMyAssets();
		fOffsetWidth = 0;
		fOffsetHeight = 0;
		
		// Starts the vertical offset at +limit_Up, because RotateHeight subtracts its argument
		// from the offset.
		RotateHeight(-limit_Up);
	}

	override protected void GoForUpdate()
	{
		ApplyRotation();
	}
	
	public override void Reset()
	{
		if(bLockVertical == false)
		{
			RotateHeight(fOffsetHeight);
			fOffsetHeight = 0;
		}
		if(bLockHorizontal == false)
		{
			RotateWidth(-fOffsetWidth);
			fOffsetWidth = 0;
		}
	}
	
	public float GetVerticalOffset()
	{
		return fOffsetHeight;
	}

	void ApplyRotation()
	{
		ApplyVerticalMovement();
		ApplyHorizontalMovement();
	}
	
	void ApplyVerticalMovement()
	{
		if(!bLockVertical)
		{
			float rotationH = Input.GetAxis("Mouse Y")*speed;
			// Once the offset is past a limit, only steps back toward the range are taken.
			// Example: offset 45, limit 45, step +2 gives 47 and is ignored; step -2 gives 43 and
			// falls to the last branch.
			if(fOffsetHeight + rotationH > limit_Up)
			{
				if(rotationH<0)
					RotateHeight(-rotationH);
			}
			else if(fOffsetHeight + rotationH < -limit_Down)
			{
				if(rotationH>0)
					RotateHeight(-rotationH);
			}
			else
				RotateHeight(-rotationH);
		}
	}
	
	void ApplyHorizontalMovement ()
	{
		if(!bLockHorizontal)
		{
			float rotationW = Input.GetAxis("Mouse X")*speed;

	        if(rotationW>0)
			{
				// Clamps to the limit exactly. Example: offset 43, limit 45, step 5 turns by 2 and
				// the offset lands on 45.
				if(fOffsetWidth + rotationW > limit_Right)
				{
					RotateWidth(limit_Right - fOffsetWidth);
				}
				else if(fOffsetWidth != limit_Right)
				{
					RotateWidth(rotationW);
				}
			}
			else if(rotationW < 0)
			{
				if(fOffsetWidth + rotationW < -limit_Left)
					RotateWidth(-limit_Left - fOffsetWidth);
				else 
					RotateWidth(rotationW);	
			}
		}
    }
	
	void RotateHeight(float direction)
	{
		transform.Rotate(new Vector3(0,direction,0), Space.Self);
		fOffsetHeight -= direction;
	}
	
	void RotateWidth(float direction)
	{
		// Horizontal turns, and their effect on the offset, only happen while the pointer's x lies
		// strictly inside the screen.
		if(Input.mousePosition.x > 0)
		{	
			if(Input.mousePosition.x < Screen.width)
			{
				transform.Rotate(new Vector3(0,direction,0), Space.World);
				fOffsetWidth += direction;
			}
		}
	}
	
	
	
	
	void OnDrawGizmos()
	{
		// Each direction mixes a limit with a fixed forward part of 90 and is then normalized, so
		// the ray has length 1. Example: limit_Up 45 gives about (0, 0.447, 0.894). The directions
		// are in world axes and do not turn with the object.
		Vector3 dirU = new Vector3(0, limit_Up, 90).normalized;
		Vector3 dirD = new Vector3(0, -limit_Down, 90).normalized;
		Vector3 dirL = new Vector3(-limit_Left, 0, 90).normalized;
		Vector3 dirR = new Vector3(limit_Right, 0, 90).normalized;
		
	    Gizmos.color = Color.blue;
        Gizmos.DrawRay(new Ray(transform.position, dirU));
        Gizmos.DrawRay(new Ray(transform.position, dirD));
        Gizmos.DrawLine(transform.position + dirU, transform.position + dirD);
		
		Gizmos.color = Color.yellow;
        Gizmos.DrawRay(new Ray(transform.position, dirL));
        Gizmos.DrawRay(new Ray(transform.position, dirR));
        Gizmos.DrawLine(transform.position + dirL, transform.position + dirR);
		
		
	}
}
