// Stand-ins for the two image effects of Unity's standard assets (not available here): camera
// behaviours that would blur by depth and add bloom; here they only have their enabled switch.
using UnityEngine;

public class DepthOfField34 : MonoBehaviour { }
public class BloomAndLensFlares : MonoBehaviour { }
