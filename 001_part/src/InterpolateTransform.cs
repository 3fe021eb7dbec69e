/*
 * Moves, scales and turns an object by offsets measured from a saved starting state, at fixed
 * rates per second. Start and UpdateOldParameters record that state, Move steps toward the start
 * plus the relative goals each frame while active, and CheckForArrival triggers
 * CompleteEpicJourney to loop, snap back or stay. Rotation is tracked as an angle already turned
 * about one local axis, not as an absolute orientation. A designer panel in OnGUI can change the
 * rotation speed, the angle and the active flag at runtime.
 */
using UnityEngine;

[RequireComponent(typeof(Transform))]
[AddComponentMenu("Bellavan/InterpolateTransform")]

public class InterpolateTransform : MonoBehaviour
{


    /// <summary>
    /// Goals are offsets from the stored start state, not world values: the destination is the
    /// previous position or scale plus these vectors.
    /// </summary>
    public Vector3 v3GoalPos_Relative;
    public float fPositioningSpeed = 0.1F;
    
    public Vector3 v3GoalScale_Relative;
    public float fScalingSpeed = 0.1f;

    public Vector3 v3GoalRotationAxis_AbsoluteLocal = Vector3.forward;
    public float fGoalRotation;
    public float fRotationSpeed = 0.1F;

    /// <summary>
    /// Degrees already turned about the rotation axis toward fGoalRotation; it is reset to 0 by
    /// ResetToStart.
    /// </summary>
    private float cfRotationOffset;

    public bool bAmILooping;
    public bool bShouldIReturnAfterCompletion = true;
    public bool bActive;
    public bool AreYouADesigner;

    Vector3 v3PreviousPosition;
    Vector3 v3PreviousScale;
    Vector3 v3PreviousRotation;

    private void Start()
    {
        UpdateOldParameters();
        NormalizeRotationV3s();
    }

    /**
     * interpolates from current position/scale/rotation to the chosen parameter
     * */
    void Update()
    {
        // Arrival is checked before the move, even while inactive, so the completion rule is
        // applied on the frame after the goal is reached.
        if (CheckForArrival())
        {
            CompleteEpicJourney();
        }

        if (bActive)
        {
            Move();
        }
    }

    private void Move()
    {
        // Move some step from current position to the target position.
        transform.position = Vector3.MoveTowards(transform.position, v3PreviousPosition + v3GoalPos_Relative, fPositioningSpeed * Time.deltaTime);
        transform.localScale = Vector3.MoveTowards(transform.localScale, v3PreviousScale + v3GoalScale_Relative, fScalingSpeed * Time.deltaTime);
        // MoveTowards clamps to fGoalRotation, and the transform turns only by the change in the
        // offset this frame, so the total turned never passes the goal.
        float tRotationOffset = Mathf.MoveTowards(cfRotationOffset, fGoalRotation, GetRotationAngle());
        transform.Rotate(v3GoalRotationAxis_AbsoluteLocal, tRotationOffset - cfRotationOffset, Space.Self);
        cfRotationOffset = tRotationOffset;
    }

    private void CompleteEpicJourney()
    {
        // Looping snaps back to the start and goes on; returning snaps back and stops; otherwise
        // the object stops where it is, and that place becomes the new start for the relative
        // goals.
        if (bAmILooping)
        {
            ResetToStart();
            SetActiv(true);
        }
        else if (bShouldIReturnAfterCompletion)
        {
            ResetToStart();
            SetActiv(false);
        }
        else
        {
            SetActiv(false);
            UpdateOldParameters();
        }
    }

    public void SetSpeedOfRotation(float fSpeed)
    {
        fRotationSpeed = fSpeed;
    }

    public float GetSpeedOfRotation()
    {
        return fRotationSpeed;
    }

    public void SetActiv(bool t_bActive)
    {
        bActive = t_bActive;
    }

    public bool GetActive()
    {
        return bActive;
    }

    public bool CheckForArrival()
    {
        // Unity's Vector3 equality allows a tiny tolerance, and the angle can be compared exactly
        // because MoveTowards lands exactly on its target.
        if (GetDestinationPosition() == transform.position)
		{
			if(GetDestinationScale() == transform.localScale)
			{
				if(fGoalRotation == cfRotationOffset)
				{
					return true;
				}
			}
		}
		
		return false;
    }

    public void SetInstantNewGoalFromHere(Vector3 t_v3Goal_Relative, Vector3 t_v3Scale_Relative, Vector3 t_v3RotAxis_AbsoluteLocal, float fRot, float t_fPosSpeed, float t_fScaleSpeed, float t_fRotSpeed)
    {
        v3GoalPos_Relative = t_v3Goal_Relative;
        v3GoalScale_Relative = t_v3Scale_Relative;
        v3GoalRotationAxis_AbsoluteLocal = t_v3RotAxis_AbsoluteLocal;
        fGoalRotation = fRot;
        NormalizeRotationV3s();

        fPositioningSpeed = t_fPosSpeed;
        fScalingSpeed = t_fScaleSpeed;
        fRotationSpeed = t_fRotSpeed;
        // The current transform becomes the new start, so the relative goals apply from where the
        // object is now.
        UpdateOldParameters();
        Debug.Log("I'm moving now! from " + transform.position + " to " + v3GoalPos_Relative);
    }

    public void ResetToStart()
    {
        transform.position = v3PreviousPosition;
        transform.localScale = v3PreviousScale;
        // Restores the Euler angles saved as the start, not a value derived from cfRotationOffset,
        // then clears the offset so the turn can begin again.
        transform.eulerAngles = v3PreviousRotation;
        
        cfRotationOffset = 0;
    }

    private void Teleport(Vector3 t_v3Pos_Absolute, Vector3 t_v3Scale_Absolute, Vector3 t_v3Rot_Absolute)
    {
        transform.position = t_v3Pos_Absolute;
        transform.localScale = t_v3Scale_Absolute;
        // The start is moved to the given absolute values, and the goal fields are overwritten
        // with those same absolute vectors.
        transform.rotation = GetQuaternionFromAngles(t_v3Rot_Absolute.normalized);

        //USE THIS UPDATE WHEN YOU WANT TO DEFINE ANOTHER START AND EVENTUALLY ROTATE
        //towardsVector. why? because the object looks into the direction of the Z-axis!
        v3GoalPos_Relative = t_v3Pos_Absolute;
        v3GoalScale_Relative = t_v3Scale_Absolute;

        UpdateOldParameters();
    }

    private void NormalizeRotationV3s()
    {
        v3GoalRotationAxis_AbsoluteLocal = v3GoalRotationAxis_AbsoluteLocal.normalized;
    }

    private void OnDrawGizmos()
    {
        //TARGET PATH
        Gizmos.DrawLine(transform.position, transform.position + v3GoalPos_Relative);
        //SCALE GOAL
        Gizmos.DrawCube(transform.position + v3GoalPos_Relative, Vector3.zero + v3GoalScale_Relative);

        //ROTATIONAXIS
        Gizmos.color = Color.magenta;
        Gizmos.DrawLine(transform.position, transform.position + transform.TransformDirection(v3GoalRotationAxis_AbsoluteLocal));
    }

    private float GetRotationAngle()
    {
        float tRotationAngle = fRotationSpeed;
        // The speed is in degrees per second: at 10 and a 0.02 s frame that is 0.2 degrees, so a
        // 90 degree goal takes 9 seconds.
        return tRotationAngle * Time.deltaTime;
    }

    private Quaternion GetQuaternionFromAngles(Vector3 t_v3Rot)
    {
        return Quaternion.Euler(t_v3Rot);
    }

    private Vector3 GetDestinationPosition()
    {
        return v3GoalPos_Relative + v3PreviousPosition;
    }
    private Vector3 GetDestinationScale()
    {
        return v3GoalScale_Relative + v3PreviousScale;
    }



    private void UpdateOldParameters()
    {
        v3PreviousPosition = transform.position;
        v3PreviousScale = transform.localScale;
        v3PreviousRotation = transform.eulerAngles;
    }

    void OnGUI()
    {
        if (AreYouADesigner)
        {
            int buttonwidth_1 = 20;
            int buttonwidth_2 = 120;
            int xpos = 20;
            int ypos = 20;
            int height = 20;
            // Screen.width - (Screen.width - x) is just x, so the panel sits at the left edge,
            // with its controls starting 20 pixels in.
            GUI.TextField(new Rect(Screen.width - (Screen.width - 0), 0, 300, height), "Object = '" + name + "'");

            //ROTATIONSPEED
            fRotationSpeed = GUI.HorizontalSlider(new Rect(Screen.width - (Screen.width - buttonwidth_1), ypos, buttonwidth_2, height), fRotationSpeed, 0F, 10F);
            GUI.TextField(new Rect(Screen.width - (Screen.width - buttonwidth_2), ypos, buttonwidth_2, height), "Speed of rotation: " + fRotationSpeed);
            ypos += height;

            //ANGLE
            fGoalRotation = GUI.HorizontalSlider(new Rect(Screen.width - (Screen.width - buttonwidth_1), ypos, buttonwidth_2, height), fGoalRotation, -360, 360.0F);
            GUI.TextField(new Rect(Screen.width - (Screen.width - buttonwidth_2), ypos, buttonwidth_2, height), "Angle to rotate: " + fGoalRotation);
            ypos += height;

            if (GUI.Button(new Rect(xpos, ypos, buttonwidth_2, height), bActive.ToString()))
            {
                SetActiv(!bActive);
            }
        }
    }
}
