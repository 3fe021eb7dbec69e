/*
 * Builds the main menu scene, and a small config screen scene, entirely from code. RegisterMenu
 * creates the shared icon and quest button prefabs and registers the scenes. MainMenuTest then
 * lays out every menu on a grid of positions and ends by creating the GUIManager. Menu, Part,
 * Label, Button, Change, Check and Rule are the building blocks: Menu makes a GUIMenu with a board
 * and a camera clip, and Part attaches a component and lists its object in the menu's menuParts.
 * Each Menu call appends to the static cameraClips list, so every menu must be built after that
 * list is created and before the camera receives it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// MainMenuTest recreates this list before its first Menu call. Menu adds one clip per
		/// menu, and the camera's Animation copies the list only at the end of the build, so a menu
		/// built later would have no camera clip.
		/// </summary>
		static List<AnimationClip> cameraClips;
		/// <summary>
		/// The three icons are created first so that the quest button and the level buttons can
		/// reference them.
		/// </summary>
		static GameObject questButton, lockIcon, starIcon, noStarIcon;

		/// <summary>The OnGUI launcher and the main menu with all its menus.</summary>
		static void RegisterMenu()
		{
			lockIcon = Icon("LockIcon");
			starIcon = Icon("RewardStar");
			noStarIcon = Icon("NoRewardStar");
			// A root object holding a "Button" box with a mesh filter, an animation that does not
			// auto-play, and a Click3DButton_Quest. The quest grid's QuestButtonRooster receives
			// it as its goRoosterObject.
			questButton = Build.Prefab(() =>
			{
				var root = Build.Obj("QuestButton");
				var button = Build.Box("Button", root);
				button.Add<MeshFilter>();
				button.Add<Animation>(a => a.playAutomatically = false);
				// A null menu here means this button is added to no menu's part list.
				Part<Click3DButton_Quest>(null, button, b => { b.lockedIcon = lockIcon; b.rewardIcon = starIcon; b.norewardIcon = noStarIcon; b.attachedObjects = new List<GameObject>(); b.resize = 1; });
				return root;
			});
			// A bare scene with a camera at the origin, the config component and one localized
			// text.
			Engine.RegisterScene("ConfigScreenWinMac", name =>
			{
				MenuCamera();
				Build.Obj("ConfigScreenWinMac").Add<ConfigScreenWinMac>();
				Build.Text("Intro", null, "", 0, 2, 5).Add<Localize3DText>();
			});
			Engine.RegisterScene("MainMenuTest", name => MainMenuTest());
		}

		/// <summary>
		/// A prefab object with a renderer whose material shares the prefab's name.
		/// </summary>
		static GameObject Icon(string name)
		{
			return Build.Prefab(() => { var go = Build.Obj(name); go.Add<MeshRenderer>().material = Build.Mat(name); return go; });
		}

		/// <summary>
		/// The MainCamera tag lets Unity's Camera.main find this camera.
		/// </summary>
		static GameObject MenuCamera(float x = 0, float y = 0, float z = 0)
		{
			var camera = Build.Obj("Main Camera", null, x, y, z);
			camera.tag = "MainCamera";
			camera.Add<Camera>();
			return camera;
		}

		static void MainMenuTest()
		{
			// The first clip moves the camera from the main menu to a level. Each later Menu call
			// appends its own clip after it, in build order.
			cameraClips = new List<AnimationClip> { Build.Clip("CameraMainMenuToLevel", 1f) };
			Bootstrap(MenuSetType.None);
			DataObject();
			Sounds();
			Music();
			// The size, window mode and quality chosen in the launcher.
			Build.Obj("ResolutionByRegistry").Add<SetResolutionByRegistry>();
			// MenuPlaneEnterExit plays its enter animation while the camera stands here.
			var cameraAnimation = Overlays(MenuCamera(9, 1, 8)).Add<Animation>(a => a.playAutomatically = false);
			// The intro text carries a paper ball icon that AlignToText keeps lined up along the x
			// axis.
			var intro = Build.Text("Intro", null, "", 0, 3, 12);
			intro.Add<Localize3DText>(t => t.stringID = "MAIN_INTRO");
			var introIcon = Build.Obj("IntroIcon", intro);
			introIcon.Add<MeshRenderer>().material = Build.Mat("PaperBallIcon");
			introIcon.Add<MeshFilter>().mesh = new Mesh();
			introIcon.Add<AlignToText>(a => { a.textObject = intro; a.axis = "x"; });
			var outro = Build.Obj("Outro");
			// The outro object is tagged and holds a 3-second lights-off clip that waits to be
			// played.
			outro.tag = "outroAnimObject";
			outro.Add<Animation>(a => { a.clip = Build.Clip("OutroLightsOff", 3f); a.playAutomatically = false; });

			// Menu positions form a grid at z = 10. The main menu sits at (0, 0). Its buttons step
			// down by 0.2, from 0.5 to -0.5.
			var main = Menu(MenuSetType.MainMenu, 0, 0);
			Change(main, "MENU_PLAY", 0, 0.5f, MenuSetType.StoryOrFreeMenu);
			Change(main, "MENU_OPTIONS", 0, 0.3f, MenuSetType.Options);
			Change(main, "MENU_HIGHSCORE", 0, 0.1f, MenuSetType.HighscoreMenu);
			Change(main, "MENU_HELP", 0, -0.1f, MenuSetType.InfoHelpMenu);
			Change(main, "MENU_CREDITS", 0, -0.3f, MenuSetType.CreditsMenu);
			Button<Click3DButton_DoEvent>(main, "MENU_QUIT", 0, -0.5f, b => b.beEventToDo = ButtonEvent.Quit);

			// The Play choice menu sits at (3, 0).
			var mode = Menu(MenuSetType.StoryOrFreeMenu, 3, 0);
			var sign = Build.Box("ModeSign", mode, 0, 1, 0);
			// The order of the clips matters: the next line reads index 0 as the enter animation
			// and index 1 as the initial enter animation.
			sign.Add<Animation>(a => a.clips = new[] { Build.Clip("SignEnter", 0.5f), Build.Clip("SignInitial", 0.5f) });
			Part<MenuPlaneEnterExit>(mode, sign, p => { p.enterAnim = sign.animation.clips[0]; p.initialEnterAnim = sign.animation.clips[1]; p.bAlwaysVisible = p.bOverrideAlwaysVisible = true; });
			Change(mode, "MENU_STORY", 0, 0.3f, MenuSetType.LevelMenu);
			Change(mode, "MENU_ENDLESS", 0, 0, MenuSetType.LevelMenuEndless);
			Change(mode, "MENU_BACK", 0, -0.5f, MenuSetType.MainMenu, true);

			// The story level menu uses quest 0, so it sits at (6, 0), shows no top ten, and its
			// level buttons lead to the quest menu.
			LevelMenu(MenuSetType.LevelMenu, MenuSetType.QuestMenu, 0);
			var quests = Menu(MenuSetType.QuestMenu, 9, 0);
			Label(quests, "MENU_LEVEL", -0.3f, 0.9f);
			var levelName = Build.Box("LevelName", quests, 0.3f, 0.9f, 0);
			levelName.Add<MeshFilter>();
			// Three level materials, one per case, with the switch used to show the level name.
			Part<Info3DPlaneSwitchcase>(quests, levelName, s => { s.bUsedForLevelName = true; s.materialsForCases = new List<Material> { Build.Mat("Level1"), Build.Mat("Level2"), Build.Mat("Level3") }; s.pointsForCases = new List<int>(); });
			Change(quests, "MENU_BACK", 0, -0.9f, MenuSetType.LevelMenu, true);
			var questMaterials = new List<Material>();
			// "00" pads the number to two digits: 1 gives "Quest01" and 12 gives "Quest12". That
			// is twelve materials, one for each cell of the 3 × 4 grid below.
			for (int q = 1; q <= 12; q++) questMaterials.Add(Build.Mat("Quest" + q.ToString("00")));
			// The grid starts at (-0.75, 0.5) inside the quest menu, with cells 0.5 apart. Each
			// quest button leads to the InfoBox.
			Build.Obj("QuestGrid", quests, -0.75f, 0.5f, 0).Add<QuestButtonRooster>(r =>
			{
				r.rows = 3; r.cols = 4; r.distanceBetweenMenus = 0.5f; r.goTargetMenu = quests; r.goRoosterObject = questButton;
				r.menuTypeToGoTo = MenuSetType.InfoBox; r.MaterialsForObjects = questMaterials;
			});
			InfoBox();

			// Quest 13 marks the endless variant. It moves the level menu to (6, -6), labels it
			// MENU_ENDLESS and adds a local top ten at (1.2, 0.8).
			LevelMenu(MenuSetType.LevelMenuEndless, MenuSetType.InfoBoxEndless, 13);
			// The endless info box at (12, -3) mirrors the quest InfoBox but has no goals.
			var endless = Menu(MenuSetType.InfoBoxEndless, 12, -3);
			Label(endless, "MENU_ENDLESS", 0, 0.9f);
			Part<Info3DText>(endless, Build.Text("Level", endless, "", 0, 0.7f), t => t.infoToShow = InfoTextType.Levelname);
			Part<Info3DTextFromXML>(endless, Build.Text("Description", endless, "", 0, 0.3f), t => { t.rowIndex = 1; t.idType = typeOfStringID.questdescription; t.charSizeRU = 0.05f; });
			Button<Click3DButton_DoEvent>(endless, "MENU_PLAY", 0, -0.5f, b => { b.beEventToDo = ButtonEvent.PlayLevel; b.strgEventValue = ""; b.transitMenueType = MenuSetType.HUD; });
			Change(endless, "MENU_BACK", 0, -0.9f, MenuSetType.LevelMenuEndless, true);
			// OnlineView receives this menu's part list as it stands so far.
			OnlineView(endless, endless.GetComponent<GUIMenu>().menuParts, 1.8f, 0.8f, false);

			// The options menu at (0, -3) does not fade, and neither do the two erase dialogs
			// below it.
			var options = Menu(MenuSetType.Options, 0, -3, false);
			Label(options, "MENU_CONTROLS", 0, 0.9f);
			string[] schemes = { "MENU_CONTROL_DRAG", "MENU_CONTROL_FREE", "MENU_CONTROL_SINUS", "MENU_CONTROL_HOLD" };
			InfoBooleanShowType[] shows = { InfoBooleanShowType.IsControlDrag, InfoBooleanShowType.IsControlFree, InfoBooleanShowType.IsControlSinus, InfoBooleanShowType.IsControlHold };
			// Rows fall at y = 0.7, 0.5, 0.3 and 0.1. The check mark for each row sits at x = 0.6.
			for (int i = 0; i < 4; i++)
			{
				// A lambda captures a for loop's variable as one shared variable, so this copy
				// keeps each button's own value even if init runs after the loop.
				int index = i;
				// SaveSettings receives the scheme's position as text: "0" for drag up to "3" for
				// hold.
				Button<Click3DButton_DoEvent>(options, schemes[i], 0, 0.7f - i * 0.2f, b => { b.beEventToDo = ButtonEvent.SaveSettings; b.strgEventValue = index.ToString(); b.maxTextSize = 0.72f; });
				Check(options, shows[i], 0.6f, 0.7f - i * 0.2f);
			}
			Button<Click3DButton_DoEvent>(options, "MENU_MUSIC", 0, -0.2f, b => b.beEventToDo = ButtonEvent.ToggleMusic);
			Check(options, InfoBooleanShowType.IsMusicActive, 0.6f, -0.2f);
			Button<Click3DButton_DoEvent>(options, "MENU_SOUND", 0, -0.4f, b => b.beEventToDo = ButtonEvent.ToggleSound);
			Check(options, InfoBooleanShowType.IsSoundActive, 0.6f, -0.4f);
			Change(options, "MENU_ERASE", 0, -0.6f, MenuSetType.OptionsReallyDeleteSave);
			Change(options, "MENU_BACK", 0, -0.9f, MenuSetType.MainMenu, true);
			// The confirmation sits below the options menu at (0, -6). Yes erases the stats, and
			// No goes back to the options.
			var confirm = Menu(MenuSetType.OptionsReallyDeleteSave, 0, -6, false);
			Label(confirm, "MENU_ERASE_CONFIRM", 0, 0.3f);
			Button<Click3DButton_DoEvent>(confirm, "MENU_YES", -0.3f, 0, b => b.beEventToDo = ButtonEvent.EraseStats);
			Change(confirm, "MENU_NO", 0.3f, 0, MenuSetType.Options, true);
			var success = Menu(MenuSetType.ModalBoxSuccess, 3, -6, false);
			Label(success, "MENU_ERASE_DONE", 0, 0.3f);
			Change(success, "MENU_BACK", 0, 0, MenuSetType.Options, true);

			var highscores = Menu(MenuSetType.HighscoreMenu, 3, -3);
			Label(highscores, "MENU_HIGHSCORE", 0, 0.9f);
			Label(highscores, "MENU_LOCAL", -0.5f, 0.7f);
			Label(highscores, "MENU_ONLINE", 0.5f, 0.7f);
			Change(highscores, "MENU_BACK", 0, -0.9f, MenuSetType.MainMenu, true);
			// The local list starts at x = -1. With y = 0.65 its rows fall from 0.55 down to
			// -0.35.
			LocalTopTen(highscores, -1f, 0.65f);
			OnlineView(highscores, highscores.GetComponent<GUIMenu>().menuParts, 0.9f, 0.6f, false);
			// Help sits at (6, -3) and credits at (9, -3), beside the highscores at (3, -3).
			var help = Menu(MenuSetType.InfoHelpMenu, 6, -3);
			Label(help, "MENU_HELP", 0, 0.9f);
			Label(help, "MENU_HELP_TXT", 0, 0.3f).charSizeRU = 0.05f;
			Change(help, "MENU_BACK", 0, -0.9f, MenuSetType.MainMenu, true);
			var credits = Menu(MenuSetType.CreditsMenu, 9, -3);
			Label(credits, "MENU_CREDITS", 0, 0.9f);
			Label(credits, "MENU_CREDITS_TXT", 0, 0.3f);
			// The button opens the web address given in strgEventValue.
			Button<Click3DButton_DoEvent>(credits, "MENU_WEBSITE", 0, -0.5f, b => { b.beEventToDo = ButtonEvent.OpenURl; b.strgEventValue = "https://example.com/papertoss"; });
			Change(credits, "MENU_BACK", 0, -0.9f, MenuSetType.MainMenu, true);
			// The loading screen sits apart at (15, 0) and holds only its label.
			Label(Menu(MenuSetType.LoadingScreen, 15, 0), "MENU_LOADING", 0, 0);

			// This step runs after the last Menu call, so the camera gets every menu's clip in
			// build order.
			cameraAnimation.clips = cameraClips.ToArray();
			OnlineHighscores();
			// The GUIManager is created last and opens on the main menu.
			Build.Obj("GUIManager").Add<GUIManager>(g => { g.GuiMenuToStartFrom = MenuSetType.MainMenu; g.bActive = true; });
			Build.Obj("Localization").Add<ForceLocalize>();
		}

		/// <summary>The level choice: three level buttons locked by stars, their star counts and the tutorial.</summary>
		static void LevelMenu(MenuSetType type, MenuSetType next, int quest)
		{
			// The menu sits at x = 6, with y = 0 for the story (quest 0) and y = -6 for any other
			// quest.
			var menu = Menu(type, 6, quest == 0 ? 0 : -6);
			Label(menu, quest == 0 ? "MENU_STORY" : "MENU_ENDLESS", 0, 0.9f);
			// These are the stars needed per level, indexed by level - 1: level 1 is open, level 2
			// needs 24 and level 3 needs 58.
			int[] stars = { 0, 24, 58 };
			for (int level = 1; level <= 3; level++)
			{
				// This per-iteration copy keeps the lambdas below from sharing the loop variable.
				int l = level;
				// Holders sit at x = -0.8 + level × 0.4, that is -0.4, 0 and 0.4. Each button is
				// parented to its holder but still listed among the menu's parts.
				var holder = Build.Obj("Level" + level, menu, -0.8f + level * 0.4f, 0.4f, 0);
				Button<Click3DButton_Quest>(menu, "MENU_LEVEL" + level, 0, 0, b =>
				{
					b.levelToChoose = l; b.questToChoose = quest; b.starsNeededtoUnlock = stars[l - 1]; b.MenuToGoTo = next;
					b.lockedIcon = lockIcon; b.attachedObjects = new List<GameObject>(); b.resize = 1;
				}, holder);
				// Below each button, a text shows the stars still missing, using the
				// CAREERMM_STILL string.
				Part<Info3DText>(menu, Build.Text("Stars", holder, "", 0, -0.2f), t =>
				{
					t.infoToShow = InfoTextType.StarsToUnlockLevel; t.levelToCheckStars = l; t.starsNeededToUnlock = stars[l - 1];
					t.idType = typeOfStringID.normal; t.localizationStringID = "CAREERMM_STILL";
				});
			}
			// The tutorial starts its own scene with no menu to pass through.
			Button<Click3DButton_DoEvent>(menu, "MENU_TUTORIAL", 0, -0.4f, b => { b.beEventToDo = ButtonEvent.PlayLevel; b.strgEventValue = "Tutorial"; b.transitMenueType = MenuSetType.None; });
			Change(menu, "MENU_BACK", 0, -0.9f, MenuSetType.StoryOrFreeMenu, true);
			if (quest != 0) LocalTopTen(menu, 1.2f, 0.8f);
		}

		/// <summary>The local top ten of the endless games (Player_Misc_Data.xml): place, name, level and hits of each row.</summary>
		static void LocalTopTen(GameObject menu, float x, float y)
		{
			// A column's x offset is 0.3 times its enum value, so the spacing follows
			// InfoTextHighscoreType's numbers. Each place moves down by 0.1: place 1 sits at y -
			// 0.1 and place 10 at y - 1. That makes 40 parts in all.
			var columns = new[] { InfoTextHighscoreType.Index, InfoTextHighscoreType.Name, InfoTextHighscoreType.Level, InfoTextHighscoreType.Highscore };
			for (int place = 1; place <= 10; place++)
				foreach (var column in columns)
					Part<Info3DTextHighscore>(menu, Build.Text(column.ToString(), menu, "", x + 0.3f * (int)column, y - 0.1f * place), t => { t.infoToShow = column; t.index = place; });
		}

		/// <summary>The chosen quest: goals, description, rows from the quest file, rules, stars of the save, play.</summary>
		static void InfoBox()
		{
			// The quest info box sits at (12, 0), reached from the quest grid.
			var box = Menu(MenuSetType.InfoBox, 12, 0);
			Label(box, "MENU_LEVEL", -0.3f, 0.9f);
			Part<Info3DText>(box, Build.Text("Level", box, "", 0.3f, 0.9f), t => t.infoToShow = InfoTextType.Levelname);
			// The quest's rows, shown as its description in the player's language.
			Part<Info3DTextFromXML>(box, Build.Text("Description", box, "", 0, 0.5f), t => { t.rowIndex = 1; t.idType = typeOfStringID.questdescription; t.charSizeRU = 0.05f; });
			Label(box, "MENU_GOAL", 0, 0);
			Button<Info3DButton>(box, "GoalSentence", 0, 0.15f, b => b.idType = typeOfStringID.none);
			string[] labels = { "MENU_SCORE", "MENU_TIME", "MENU_AIM" };
			InfoTextType[] goals = { InfoTextType.GoalScore, InfoTextType.GoalTimelimit, InfoTextType.GoalAim };
			InfoTextType[] bests = { InfoTextType.UserScore, InfoTextType.UserTime, InfoTextType.UserAim };
			InfoBooleanShowType[] won = { InfoBooleanShowType.GoalScore, InfoBooleanShowType.GoalTimelimit, InfoBooleanShowType.GoalAim };
			// The three goal rows fall at y = -0.15, -0.3 and -0.45. Each row has a label at -0.6,
			// the goal at -0.2, the player's best at 0.2 and a star at 0.6.
			for (int i = 0; i < 3; i++)
			{
				float y = -0.15f - i * 0.15f;
				Label(box, labels[i], -0.6f, y);
				Part<Info3DText>(box, Build.Text("Goal", box, "", -0.2f, y), t => t.infoToShow = goals[i]);
				Part<Info3DText>(box, Build.Text("Best", box, "", 0.2f, y), t => t.infoToShow = bests[i]);
				var star = Build.Box("Star", box, 0.6f, y, 0);
				star.Add<Animation>(a => a.playAutomatically = false);
				star.Add<AnimationManager>();
				// Only the score star plays a sound.
				Part<Info3DPlaneBoolean>(box, star, s => { s.infoToShow = won[i]; s.positiveMaterial = Build.Mat("StarFull"); s.negativeMaterial = Build.Mat("StarEmpty"); s.bUsesSound = i == 0; });
			}
			Label(box, "MENU_BALLS", -0.6f, -0.6f);
			Part<Info3DText>(box, Build.Text("Balls", box, "", -0.2f, -0.6f), t => t.infoToShow = InfoTextType.MaxShots);
			// Rule marks sit at y = -0.45, at x = -0.4 and x = 0.4, with their names just below.
			Rule(box, InfoBooleanShowType.IsStreakActive, "MENU_STREAK", -0.4f);
			Rule(box, InfoBooleanShowType.IsHitEveryTargetActive, "MENU_EVERYBIN", 0.4f);
			Button<Click3DButton_DoEvent>(box, "MENU_PLAY", 0.4f, -0.9f, b => { b.beEventToDo = ButtonEvent.PlayLevel; b.strgEventValue = ""; b.transitMenueType = MenuSetType.HUD; });
			Change(box, "MENU_BACK", -0.4f, -0.9f, MenuSetType.QuestMenu, true);
		}

		/// <summary>A menu: GUIMenu with its camera clip and a board (MenuPlane) behind its parts.</summary>
		static GameObject Menu(MenuSetType type, float x, float y, bool fades = true)
		{
			// The object is named after its menu type and placed at z = 10.
			var menu = Build.Obj(type.ToString(), null, x, y, 10);
			menu.tag = "menu";
			// The clip is named "CameraTo" plus the type. Appending it needs cameraClips to have
			// been created already.
			var clip = Build.Clip("CameraTo" + type, 1f);
			cameraClips.Add(clip);
			// Each menu starts with an empty part list, which Part then fills.
			menu.Add<GUIMenu>(m => { m.MenuType = type; m.animToReachThisMenu = clip; m.bActive = true; m.bFades = fades; m.menuParts = new List<GameObject>(); });
			// The board lies 0.1 behind the menu, has pop up and pop down clips of 0.25 s each,
			// and becomes the menu's first part.
			var board = Build.Box("Board", menu, 0, 0, 0.1f);
			board.Add<Animation>(a => a.clips = new[] { Build.Clip("PopUpShadow", 0.25f), Build.Clip("PopDownShadow", 0.25f) });
			Part<MenuPlane>(menu, board);
			return menu;
		}

		/// <summary>A menu element: its part list set as the scene file would, listed among the menu's parts.</summary>
		static T Part<T>(GameObject menu, GameObject go, Action<T> init = null) where T : BaseGUIObject
		{
			var part = go.Gui<T>(init);
			// With a null menu, the component is still added, but the object is listed nowhere.
			if (menu != null) menu.GetComponent<GUIMenu>().menuParts.Add(go);
			return part;
		}

		/// <summary>
		/// With part set to false, the label stays parented to the menu but is left out of its part
		/// list. Rule relies on this to list the label under its mark instead.
		/// </summary>
		static BaseGUIObject Label(GameObject menu, string id, float x, float y, bool part = true)
		{
			return Part<BaseGUIObject>(part ? menu : null, Build.Text(id, menu, "", x, y), l => { l.idType = typeOfStringID.normal; l.localizationStringID = id; });
		}

		/// <summary>A 3D button with its localized text, shrunk when a language's text is longer.</summary>
		static T Button<T>(GameObject menu, string id, float x, float y, Action<T> init = null, GameObject parent = null) where T : Click3DButton
		{
			// A parent replaces the menu only as the object's parent. The button is still listed
			// in the menu.
			var go = Build.Text(id, parent ?? menu, "", x, y);
			go.Add<BoxCollider>();
			go.Add<Animation>(a => a.playAutomatically = false);
			return Part<T>(menu, go, b =>
			{
				// These defaults are applied before init, so init can override them. For example,
				// the options buttons raise maxTextSize to 0.72.
				b.idType = typeOfStringID.normal; b.localizationStringID = id; b.bScaleByLetterLocalization = true; b.maxTextSize = 0.6f;
				init?.Invoke(b);
			});
		}

		static void Change(GameObject menu, string id, float x, float y, MenuSetType to, bool back = false)
		{
			// bIsBackButton is set only by the callers that pass true for a menu's Back or No
			// button.
			Button<Click3DButton_ChangeMenu>(menu, id, x, y, b => { b.MenuToGoTo = to; b.bIsBackButton = back; });
		}

		/// <summary>An on/off mark of an option, renewed each frame while shown.</summary>
		static void Check(GameObject menu, InfoBooleanShowType show, float x, float y)
		{
			Part<Info3DPlaneBoolean>(menu, Build.Box("Check", menu, x, y, 0), c =>
			{
				// Without a delay and with an update every frame, the mark follows a toggle at
				// once.
				c.infoToShow = show; c.bUsesDelay = false; c.bAlwaysUpdateWhenActive = true;
				c.positiveMaterial = Build.Mat("CheckOn"); c.negativeMaterial = Build.Mat("CheckOff");
			});
		}

		/// <summary>A rule of the quest: its mark and, only when the rule is on, its name.</summary>
		static void Rule(GameObject menu, InfoBooleanShowType show, string id, float x)
		{
			var mark = Part<Info3DPlaneBoolean>(menu, Build.Box("Rule", menu, x, -0.45f, 0), c =>
			{
				c.infoToShow = show; c.bUsesDelay = false; c.bDeactivatesChildrenIfNegative = true;
				c.positiveMaterial = Build.Mat("RuleOn"); c.negativeMaterial = Build.Mat("RuleOff");
			});
			// The label is listed in the mark's own part list, not in the menu's.
			mark.menuParts.Add(Label(menu, id, x, -0.5f, false).gameObject);
		}
	}
}
