/*
 * Serializable per-target record of order, hit count and streak flag.
 */
using UnityEngine;

[System.Serializable]
public class TargetData
{
    public Transform target;
    public int iOrder;
    public int iHitTimes;
    public bool bHitStreak;
}
