// The tutorial: its steps, each a picture with a back and a next button, shown one at a time by the
// TutorialManager, and the exit that returns to the level menu it was entered from. Also the
// overlays that the game's 3D screens share on their camera.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		const int TutorialSteps = 5;

		static void RegisterTutorial()
		{
			Engine.RegisterScene("Tutorial", name =>
			{
				Bootstrap(MenuSetType.None);
				DataObject();
				Sounds();
				Music();
				var camera = Build.Obj("Main Camera", null, 0, 1.8f, -1.5f);
				camera.tag = "MainCamera";
				camera.Add<Camera>();
				Overlays(camera);
				var manager = Build.Obj("TutorialManager").Add<TutorialManager>();
				for (int i = 0; i < TutorialSteps; i++)
				{
					var step = Build.Obj("Step" + (i + 1), null, 0, 1.8f, 1);
					Build.Obj("Picture", step).Add<MeshRenderer>().material = Build.Mat("TutorialStep" + (i + 1));
					Navigate(step, "Back", i - 1, -0.8f);
					Navigate(step, "Next", i + 1, 0.8f);
					manager.tutorialState.Add(step);
				}
				var exit = Build.Text("Exit", Build.Obj("TutorialMenu", null, 0, 1.2f, 1), "");
				exit.Add<BoxCollider>(c => c.size = new Vector3(0.8f, 0.15f, 0.1f));
				exit.Add<Animation>(a => a.playAutomatically = false);
				exit.Gui<Click3DButton_DoEvent>(b => { b.bActive = true; b.idType = typeOfStringID.normal; b.localizationStringID = "MENU_EXIT"; b.beEventToDo = ButtonEvent.PlayLevel; b.strgEventValue = "MainMenuTest"; });
				Build.Obj("GUIManager").Add<GUIManager>(g =>
				{
					g.bActive = true;
					g.GuiMenuToStartFrom = MenuSetType.None;
					g.IngameMenuLoadingScreen = Menu(MenuSetType.LoadingScreen, (m, parts) => Label(m, parts, "Loading", "MENU_LOADING", 0, 0));
				});
			});
		}

		/// <summary>A step's button to another step: inert (hidden) when that step does not exist.</summary>
		static void Navigate(GameObject step, string name, int to, float x)
		{
			var button = Build.Box(name, step, x, -0.3f, -0.1f);
			button.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
			button.GetComponent<MeshRenderer>().material = Build.Mat("Arrow" + name);
			button.Add<Animation>(a => a.playAutomatically = false);
			button.Gui<Click3DButton_NavigateTutorial>(b => { b.bBackward = name == "Back"; b.stateToReach = to; });
		}

		/// <summary>What the game's 3D screens share on their camera: the cursor, the image effects that
		/// DisableEffects turns off at the lowest quality, and a camera that draws the menus in front
		/// without them.</summary>
		static GameObject Overlays(GameObject camera)
		{
			camera.Add<cursor_514_b>(c => { c.CursorNormal = "CursorNormal"; c.CursorOverMenu = "CursorOverMenu"; c.CursorPressed = "CursorPressed"; c.GroundStyle = "CursorGround"; });
			camera.Add<DepthOfField34>();
			camera.Add<BloomAndLensFlares>();
			camera.Add<DisableEffects>();
			var ui = Build.Obj("UICamera", camera);
			ui.Add<Camera>();
			ui.Add<UICameraModify>(u => u.NoImageEffects = 1 << LayerMask.NameToLayer("NoImageEffects"));
			return camera;
		}
	}
}
