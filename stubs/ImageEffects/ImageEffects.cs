// Stand-ins for the two image effects of Unity's standard assets (not available here): camera
// behaviours that would blur by depth and add bloom; the screen text lists each one at work.
using System.Linq;
using UnityEngine;

public abstract class ImageEffectStandIn : MonoBehaviour
{
	static ImageEffectStandIn()
	{
		Engine.ScreenProviders.Add(() => Engine.FindObjects(typeof(ImageEffectStandIn)).Cast<ImageEffectStandIn>()
			.Where(e => e.enabled).Select(e => "effect " + e.GetType().Name + " on " + Engine.PathOf(e.gameObject)));
	}
}

public class DepthOfField34 : ImageEffectStandIn { }
public class BloomAndLensFlares : ImageEffectStandIn { }
