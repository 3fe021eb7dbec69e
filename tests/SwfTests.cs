// Jobs 1 and 20-26: the launcher screen, the MMO HUD's widgets and the dynamic info menu, through
// the host; then rule tests of the widgets.
using System.IO;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;
using Xunit;

public class SwfTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own save folder and
	/// session. The field initializer runs before the constructor, so dir is set before World.Start
	/// uses it.
	/// </summary>
	readonly string dir = World.Fresh();
	readonly Host.Session session;

	public SwfTests() { session = World.Start(new StringWriter(), dir); }

	/// <summary>
	/// Runs the commands in order on the shared session and returns the screen dump taken after the
	/// last one.
	/// </summary>
	string Screen(params string[] commands)
	{
		foreach (var c in commands) session.Execute(c);
		return Engine.Screen();
	}

	// The screen line of the first shown object at a path, from " at " on.
	static string At(string screen, string path)
	{
		// Requiring " at " right after the path means a longer path with the same start, such as a
		// panel's child, does not match. Only the first matching line counts, and null means
		// nothing is shown at that path.
		string line = screen.Split('\n').FirstOrDefault(l => l.StartsWith("stage: " + path + " at "));
		return line == null ? null : line.Substring(("stage: " + path).Length);
	}

	[Fact]
	public void Job01_LauncherSavesItsChoicesAndTheNextStartAppliesThem()
	{
		const string C = "ConfigScreen/";
		// The default resolution is 1920 x 1080. resbutton1 selects 800 x 600, and two clicks of
		// resbutton0 from there reach 1600 x 900.
		Assert.Equal(" at 330,280 \"1920 x 1080\"", At(Screen(), C + "resolution_txt"));
		Assert.Equal(" at 330,280 \"800 x 600\"", At(Screen("swfclick " + C + "resbutton1_mc"), C + "resolution_txt"));
		Assert.Equal(" at 330,280 \"1600 x 900\"", At(Screen("swfclick " + C + "resbutton0_mc", "swfclick " + C + "resbutton0_mc"), C + "resolution_txt"));
		// button1 sets Fast, and two clicks of button0 from there give Good.
		Assert.Equal(" at 330,340 \"Fast\"", At(Screen("swfclick " + C + "button1_mc"), C + "quality_txt"));
		Assert.Equal(" at 330,340 \"Good\"", At(Screen("swfclick " + C + "button0_mc", "swfclick " + C + "button0_mc"), C + "quality_txt"));
		// The window check mark is hidden until windowbutton_mc is clicked.
		Assert.Null(At(Screen(), C + "ch_window"));
		Assert.NotNull(At(Screen("swfclick " + C + "windowbutton_mc"), C + "ch_window"));
		// Choosing German changes the start button's text and swaps the logo. Choosing
		// button_lang1 then switches to French, which also re-texts the quality label.
		string s = Screen("swfclick " + C + "buttonDE_mc");
		Assert.Contains(C + "DE_text/start_mc/txt at 570,532 \"STARTEN\"", s);
		Assert.NotNull(At(s, C + "logo_DE"));
		Assert.Null(At(s, C + "logo_EN"));
		s = Screen("swfclick " + C + "button_lang1_mc");
		Assert.Contains("\"Bonne\"", At(s, C + "quality_txt"));
		Assert.NotNull(At(s, C + "logo_FR"));
		// PlayerPrefs already holds the last choices before start is pressed: 1600 × 900,
		// windowed, French and quality 1.
		Assert.Equal(new[] { "1600", "900", "1", "FR", "1" }, new[] { "ScreenWidth", "ScreenHeight", "ScreenWindowed", "LanguageCode", "QualityLevel" }
			.Select(k => k == "LanguageCode" ? PlayerPrefs.GetString(k) : PlayerPrefs.GetInt(k).ToString()));

		string size = null;
		// Only the SetResolution log line is kept, so the test can check the size and window mode
		// the start applied.
		System.Action<string> log = l => { if (l.StartsWith("Screen.SetResolution")) size = l; };
		Debug.Logged += log;
		try
		{
			// Start shows the French loading clip first. Two frames later the main menu scene is
			// loaded.
			Assert.NotNull(At(Screen("swfclick " + C + "buttonstart_mc"), C + "loading_mc/FR_loading"));
			session.Execute("frames 2");
		}
		finally { Debug.Logged -= log; }
		Assert.Equal("MainMenuTest", Application.loadedLevelName);
		Assert.Equal("Screen.SetResolution 1600x900 windowed", size);
		Assert.Equal(1, QualitySettings.GetQualityLevel());

		// A new host on the same folder opens the launcher in French, with the window box still
		// checked, so the saved choices are read back.
		string again = World.RunHost(dir, "screen\nquit\n");
		Assert.Contains(C + "FR_text/start_mc/txt at 570,532 \"JOUER\"", again);
		Assert.Contains(C + "ch_window at", again);
	}

	[Fact]
	public void Job20_HudShowsThePanelsAndAClickLowersHealth()
	{
		// The health bar starts clipped to 100 px wide and the armour bar to 50. Two clicks on the
		// player panel take the health bar to 80.
		string s = Screen("load MMOGUI");
		foreach (var panel in new[] { "Background", "HotBarPanel", "BackPackPanel", "PlayerOptionsPanel", "ChatPanel" }) Assert.NotNull(At(s, panel));
		Assert.Equal(" at 90,26 \"Player_P2\"", At(s, "PlayerPanel/name_txt"));
		Assert.Equal(" at 90,50 clip 100x12", At(s, "PlayerPanel/progress_health/bar"));
		Assert.Equal(" at 90,70 clip 50x12", At(s, "PlayerPanel/progress_armour/bar"));
		Assert.Equal(" at 90,50 clip 80x12", At(Screen("swfclick PlayerPanel", "swfclick PlayerPanel"), "PlayerPanel/progress_health/bar"));
	}

	[Fact]
	public void Job21_HotbarTogglesPanelsCloseHidesAndTheDragAreaMovesAPanel()
	{
		session.Execute("load MMOGUI");
		// The panels start shown, so the first hotbar click hides a panel and the second shows it
		// again. A close button only hides.
		Assert.Null(At(Screen("swfclick HotBarPanel/btn_playeroptions"), "PlayerOptionsPanel"));
		Assert.NotNull(At(Screen("swfclick HotBarPanel/btn_playeroptions"), "PlayerOptionsPanel"));
		Assert.Null(At(Screen("swfclick HotBarPanel/btn_backpack"), "BackPackPanel"));
		Assert.NotNull(At(Screen("swfclick HotBarPanel/btn_backpack"), "BackPackPanel"));
		Assert.Null(At(Screen("swfclick BackPackPanel/btn_close"), "BackPackPanel"));
		Assert.Null(At(Screen("swfclick PlayerOptionsPanel/btn_close"), "PlayerOptionsPanel"));
		session.Execute("swfclick HotBarPanel/btn_playeroptions");
		// The panel is reopened first, because a hidden panel cannot be dragged. Dropping its drag
		// area on the background moves the panel to 458,372.
		Assert.Equal(" at 458,372", At(Screen("swfdrag PlayerOptionsPanel/dragarea -> Background"), "PlayerOptionsPanel"));
	}

	[Fact]
	public void Job22_AnIconLandsOnAnEmptySlotAndGoesBackOtherwise()
	{
		session.Execute("load MMOGUI");
		// The shield lands on the empty slot_3. The mine and the grenade are not accepted where
		// they are dropped, and each is expected at the position listed below.
		string s = Screen("swfdrag HotBarPanel/ItemIcon:shield -> HotBarPanel/slot_3",
			"swfdrag HotBarPanel/ItemIcon:mine -> HotBarPanel/slot_1", "swfdrag HotBarPanel/ItemIcon:grenade -> Background");
		Assert.Contains("HotBarPanel/ItemIcon at 452,700 frame 2:shield", s);
		Assert.Contains("HotBarPanel/ItemIcon at 632,700 frame 5:mine", s);
		Assert.Contains("HotBarPanel/ItemIcon at 512,700 frame 3:grenade", s);
	}

	[Fact]
	public void Job23_TabsShowTheirContentPressTheirButtonAndKeepTheirScroll()
	{
		const string P = "PlayerOptionsPanel/";
		// Tab 1 is scrolled down, and 60 frames let the smooth scroll settle, which puts content_1
		// at y 97.
		string s = Screen("load MMOGUI", "swfclick " + P + "scroll_v/down", "frames 60");
		Assert.Equal(" at 168,108 frame 2:over", At(s, P + "btn_tab_1"));
		Assert.Equal(" at 172,144 \"Currencies\"", At(s, P + "btn_tab_2/txt"));
		Assert.Equal(" at 276,97 clip 280x284", At(s, P + "content_1"));
		// Tab 2 shows its own content at y 108, since it was never scrolled. Going back to tab 1
		// brings back y 97, so each tab keeps its own scroll.
		s = Screen("swfclick " + P + "btn_tab_2", "frames 60");
		Assert.Null(At(s, P + "content_1"));
		Assert.Equal(" at 276,108 clip 280x284", At(s, P + "content_2"));
		Assert.Equal(" at 168,140 frame 2:over", At(s, P + "btn_tab_2"));
		Assert.Equal(" at 168,108 frame 1:up", At(s, P + "btn_tab_1"));
		s = Screen("swfclick " + P + "btn_tab_1", "frames 60");
		Assert.Null(At(s, P + "content_2"));
		Assert.Equal(" at 276,97 clip 280x284", At(s, P + "content_1"));
		// A skin without buttons leaves the tabs buttonless; they still switch by code.
		var bare = new TabPanel(MyGUI.resourceRoot + "swf/mmo_ui.swf:PlayerOptionsPanel", new Skin());
		bare.setTabIndex(2);
		Assert.True(bare.getWidgetByTabId(2).getContainer().visible);
		Assert.False(bare.getWidgetByTabId(1).getContainer().visible);
	}

	[Fact]
	public void Job24_ChatAddsTimedLinesClearsAndScrollsItsHistory()
	{
		const string C = "ChatPanel/content_1/";
		session.Execute("load MMOGUI");
		string s = Screen("swfclick " + C + "txt_chat", "type hello\\n", "type hi", "swfclick " + C + "btn_chat");
		// Sent lines are added after the history's "initialised" line with a time stamp, and the
		// input field is emptied.
		Assert.EndsWith("initialised\\n(00:00:00) hello\\n(00:00:00) hi\\n\"", At(s, C + "txt_history"));
		Assert.Equal(" at 14,662 \"\"", At(s, C + "txt_chat"));
		s = Screen("swfclick " + C + "txt_chat", "type clear()\\n", "type 1\\n2\\n3\\n4\\n5\\n6\\n7\\n8\\n");
		Assert.Equal(" at 14,516 \"(00:00:00) 3\\n(00:00:00) 4\\n(00:00:00) 5\\n(00:00:00) 6\\n(00:00:00) 7\\n(00:00:00) 8\\n\" scroll 4/4", At(s, C + "txt_history"));
		s = Screen("swfclick " + C + "scroll_h/up", "swfclick " + C + "scroll_h/up");
		Assert.StartsWith(" at 14,516 \"(00:00:00) 2\\n", At(s, C + "txt_history"));
		Assert.EndsWith(" scroll 3/4", At(s, C + "txt_history"));
		// Scrolling to the top shows the clear() line first, so clear() empties the earlier
		// history but is itself kept as a line.
		s = Screen(Enumerable.Repeat("swfclick " + C + "scroll_h/up", 4).ToArray());
		Assert.StartsWith(" at 14,516 \"(00:00:00) clear()\\n(00:00:00) 1\\n", At(s, C + "txt_history"));
	}

	[Fact]
	public void Job25_ScrollbarThumbDragsButtonsStepAndTheContentFollowsSmoothly()
	{
		const string P = "PlayerOptionsPanel/";
		// Dragging the thumb onto the down button moves the thumb at once. The content only
		// glides, so it reaches y -8 after 60 frames.
		string s = Screen("load MMOGUI", "swfdrag " + P + "scroll_v/thumb -> " + P + "scroll_v/down");
		Assert.Equal(" at 562,344 frame 1:up", At(s, P + "scroll_v/thumb"));
		Assert.NotEqual(" at 276,-8 clip 280x284", At(s, P + "content_1"));
		Assert.Equal(" at 276,-8 clip 280x284", At(Screen("frames 60"), P + "content_1"));
		s = Screen("swfclick " + P + "scroll_v/up", "frames 60");
		Assert.Equal(" at 562,322 frame 1:up", At(s, P + "scroll_v/thumb"));
		Assert.Equal(" at 276,4 clip 280x284", At(s, P + "content_1"));
		// A second step while the first still glides goes on from the first's target.
		s = Screen("swfclick " + P + "scroll_v/up", "swfclick " + P + "scroll_v/up", "frames 60");
		Assert.Equal(" at 562,278 frame 1:up", At(s, P + "scroll_v/thumb"));
		Assert.Equal(" at 276,27 clip 280x284", At(s, P + "content_1"));
		// Content wider than its clip scrolls sideways.
		var panel = MyGUI.instance.playerOptionsPanel;
		// A slot placed at x 300 makes the content wider than its 280 px clip. scrollH = 1 then
		// moves the content at once from x 276 to 200, with no frames run.
		panel.content.movieClip.addChild(new MovieClip(MyGUI.resourceRoot + "swf/mmo_ui.swf:Slot")).x = 300;
		panel.scrollH = 1;
		Assert.Equal(" at 200,27 clip 280x284", At(Engine.Screen(), P + "content_1"));
	}

	[Fact]
	public void Job26_DynamicUiButtonsWriteTheirDescriptionAndHoverSwitchesFrames()
	{
		string s = Screen("load DynamicUI");
		// All five buttons start on their up frame.
		Assert.Equal(5, new[] { "MovieClips", "Display Lists", "2D Stage", "Fonts", "3D MovieClips" }.Count(b => At(s, b) != null && At(s, b).EndsWith("frame 1:up")));
		// A click writes the button's description into panel_info and leaves it on its over frame.
		// Moving the mouse away turns it back to up.
		s = Screen("swfclick Display Lists");
		Assert.EndsWith("\"Rich display list api for accessing display objects from UnityScript or C Sharp\"", At(s, "panel_info/txt"));
		Assert.EndsWith("frame 2:over", At(s, "Display Lists"));
		Assert.EndsWith("frame 1:up", At(Screen("mouse 0 0"), "Display Lists"));
	}

	// ---------- rules of the widgets ----------

	[Fact]
	public void SkinFindsClassesByNameAndTheLastMatchingPrefix()
	{
		var skin = Skin.createDefault();
		// instanceWidget looks up only exact names, so "btn_ok" gives null. A name registered to a
		// plain object type also gives null.
		skin.registerClass("ChatPanelContent1", typeof(ChatPanelContent));
		skin.registerClass("Plain", typeof(object));
		skin.registerNamePrefix("btn_", typeof(Button));
		skin.registerNamePrefix("btn_tab", typeof(Scrollbar));
		Assert.IsType<ChatPanelContent>(skin.instanceWidget("ChatPanelContent1"));
		Assert.Null(skin.instanceWidget("btn_ok"));
		Assert.Null(skin.instanceWidget("Plain"));
		// "btn_tab_1" matches both prefixes and gets the btn_tab type, which was registered after
		// btn_. A name with no matching prefix gives null.
		Assert.IsType<Button>(skin.instanceWidgetByNamePrefix("btn_ok"));
		Assert.IsType<Scrollbar>(skin.instanceWidgetByNamePrefix("btn_tab_1"));
		Assert.Null(skin.instanceWidgetByNamePrefix("slot_1"));
	}

	[Fact]
	public void TabPanelKeepsEachTabsOwnScroll()
	{
		session.Execute("load MMOGUI");
		var panel = MyGUI.instance.playerOptionsPanel;
		// Tabs 2 and 4 get their own scroll positions. Visiting 3, 2, 1 and 4 then brings back
		// each tab's position, with 0 for tabs never scrolled. The scrollbar and the panel's
		// scrollV must agree on each one.
		panel.setTabIndex(2); panel.scroll_v.scrollPos = 0.5f; Engine.Frames(60);
		panel.setTabIndex(4); panel.scroll_v.scrollPos = 1f; Engine.Frames(60);
		foreach (var (tab, pos) in new[] { (3, 0f), (2, 0.5f), (1, 0f), (4, 1f) })
		{
			panel.setTabIndex(tab);
			Engine.Frames(60);
			Assert.Equal(pos, panel.scroll_v.scrollPos, 3);
			Assert.Equal(pos, panel.scrollV, 3);
		}
	}

	[Fact]
	public void ScrollbarStepsByItsStepAndClampsToZeroAndOne()
	{
		session.Execute("load MMOGUI");
		var bar = (Scrollbar)MyGUI.instance.playerOptionsPanel.getWidgetByName("scroll_v");
		// Setting scrollPos outside 0 to 1 stores the nearer bound.
		bar.scrollPos = 1.7f;
		Assert.Equal(1f, bar.scrollPos);
		bar.scrollPos = -3f;
		Assert.Equal(0f, bar.scrollPos);
		Engine.Frames(60);
		// Three down steps from 0 reach 0.3, or 0.1 a step. After 60 frames the smooth position
		// has caught up.
		foreach (var _ in Enumerable.Range(0, 3)) { session.Execute("swfclick PlayerOptionsPanel/scroll_v/down"); Engine.Frames(60); }
		Assert.Equal(0.3f, bar.scrollPos, 3);
		Assert.Equal(0.3f, bar.smoothScrollPos, 3);
	}

	[Fact]
	public void DropSlotRefusesASecondItem()
	{
		session.Execute("load MMOGUI");
		var slot = (DropSlot)MyGUI.instance.hotbarPanel.getWidgetByName("slot_3");
		// An empty slot answers a QUERY by naming itself as acceptedTarget. After a DROP it holds
		// the icon as its item, and the next query leaves acceptedTarget null.
		var query = new DragEvent(DragEvent.QUERY, true, true);
		slot.movieClip.fireEvent(query);
		Assert.Same(slot, query.acceptedTarget);
		var icon = new DragableIcon(MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:life");
		slot.movieClip.fireEvent(new DragEvent(DragEvent.DROP, true, true) { acceptedTarget = slot, draggedSource = icon });
		Assert.Same(icon, slot.item);
		query = new DragEvent(DragEvent.QUERY, true, true);
		slot.movieClip.fireEvent(query);
		Assert.Null(query.acceptedTarget);
	}

	[Fact]
	public void ProgressBarClipsItsBarToTheProgressWithinZeroAndOne()
	{
		session.Execute("load MMOGUI");
		var health = (ProgressBar)MyGUI.instance.playerPanel.getWidgetByName("progress_health");
		// The bar is 100 px wide at full progress, so 0.25 shows 25 px. 1.4 is held at 100 px and
		// -0.2 at 0 px, and reading progress back gives the clamped 0.
		foreach (var (set, clip) in new[] { (0.25f, "25x12"), (1.4f, "100x12"), (-0.2f, "0x12") })
		{
			health.progress = set;
			Assert.Equal(" at 90,50 clip " + clip, At(Engine.Screen(), "PlayerPanel/progress_health/bar"));
		}
		Assert.Equal(0f, health.progress);
	}
}
