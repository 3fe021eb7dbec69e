/*
 * Registers three scenes built on uniSWF. Each one creates its camera with SwfCamera and then adds
 * the components for its own screen.
 */
using pumpkin.display;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The uniSWF scenes: the launcher screen, the MMO HUD and the dynamic info menu.</summary>
		static void RegisterSwf()
		{
			Engine.RegisterScene("ConfigScreen", name =>
			{
				// The cursor is set on the camera, and the launcher view plays a movie clip from
				// the given swf file, with ConfigScreenEvents beside it.
				SwfCamera().Add<cursor_514_b>();
				var view = Build.Obj("ConfigScreen");
				view.Add<InteractiveMovieClipBehaviour>(m => m.swf = "swf/ConfigScreen.swf:ConfigScreen");
				view.Add<ConfigScreenEvents>();
			});
			Engine.RegisterScene("MMOGUI", name =>
			{
				// The HUD scene first sets a 1024 × 768 window, not full screen.
				Screen.SetResolution(1024, 768, false);
				var camera = SwfCamera();
				camera.Add<RootWidget>();
				camera.Add<MyGUI>();
			});
			Engine.RegisterScene("DynamicUI", name =>
			{
				var camera = SwfCamera();
				camera.Add<MovieClipOverlayCameraBehaviour>();
				camera.Add<DynamicUI>();
			});
		}

		/// <summary>
		/// A camera tagged MainCamera carrying a watermark component, given a 128 × 32 texture
		/// named uniSWFWatermark.
		/// </summary>
		static GameObject SwfCamera()
		{
			var camera = Build.Obj("Main Camera");
			camera.tag = "MainCamera";
			camera.Add<Camera>();
			camera.Add<UniSWFWaterMarkLogo>(w => w.m_SplashLogo = new Texture { name = "uniSWFWatermark", width = 128, height = 32 });
			return camera;
		}
	}
}
