/*
 * Builds the HUD in Start on the stage of the overlay camera behaviour attached to the same
 * object. It adds a background, the player panel with health and armour bars, and the hotbar,
 * backpack, player options and chat panels. A default skin maps clip name prefixes and two class
 * names to widget types, and these registrations are made before the panels are created. The other
 * panels reach this object through the static instance.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.ui;
using pumpkin.events;
using pumpkin.text;

[Serializable]
public class MyGUI : MonoBehaviour {

	[NonSerialized]
	public static MyGUI instance;

	[NonSerialized]
	public static string resourceRoot = "uniSWF/Examples/Tutorial 08 - MMO GUI/";

	public Panel playerPanel;
	public HotbarPanel hotbarPanel;
	public BackpackPanel backpackPanel;
	public PlayerOptionsPanel playerOptionsPanel;
	public ChatPanel chatPanel;

    public virtual void Start () {
		instance = this;

		Stage stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;

		// add the "background" movieclip
		MovieClip jungle = new MovieClip(resourceRoot + "swf/mmo_ui.swf:Background");
		// Only the width is doubled.
		jungle.scaleX = 2;
		stage.addChild(jungle);

		Skin skin = Skin.createDefault();
		skin.registerNamePrefix("progress_", typeof(ProgressBar));
		skin.registerNamePrefix("btn_", typeof(Button));
		skin.registerNamePrefix("scroll_", typeof(Scrollbar));
		skin.registerNamePrefix("slot_", typeof(DropSlot));
		skin.registerNamePrefix("panel_", typeof(Panel));		

		playerPanel = new Panel(resourceRoot + "swf/mmo_ui.swf:PlayerPanel");
		playerPanel.x = 20;
		playerPanel.y = 20;

		stage.addChild(playerPanel.getContainer());

		// lets use helper functions instead of strait settings the progess, 
		setHealth(100f);
		// Both helpers divide by 100, so 100 gives progress 1.0 and 50 gives 0.5.
		setArmour(50f);

		// an example of hooking up a simple event
		playerPanel.getContainer().addEventListener(MouseEvent.CLICK, (CEvent e) => {
			ProgressBar health = playerPanel.getWidgetByName("progress_health") as ProgressBar;
			// Each click on the player panel lowers health by a tenth, so ten clicks take it from
			// 1.0 to about 0.
			health.progress -=0.1f;
		});

		// let use the non-widget based bits on the stage
		TextField nameTxt = playerPanel.getContainer().getChildByName<TextField>("name_txt");
		nameTxt.text = "Player_P2";

		hotbarPanel = new HotbarPanel(resourceRoot + "swf/mmo_ui.swf:HotBarPanel");
		stage.addChild(hotbarPanel.getContainer());
		ScreenUtils.bottomCenter(stage, hotbarPanel.getContainer());
		
		backpackPanel = new BackpackPanel(resourceRoot + "swf/mmo_ui.swf:BackPackPanel");
		backpackPanel.x = 758;
		backpackPanel.y = 415;
		stage.addChild(backpackPanel.getContainer());

		// Registered before the panels whose OnInit looks these widgets up and casts them to
		// SlotPanel and ChatPanelContent.
		skin.registerClass("PlayerOptions_slots", typeof(SlotPanel));
		skin.registerClass("ChatPanelContent1", typeof(ChatPanelContent));
		
		playerOptionsPanel = new PlayerOptionsPanel(resourceRoot + "swf/mmo_ui.swf:PlayerOptionsPanel");
		stage.addChild(playerOptionsPanel.getContainer());
		
		playerOptionsPanel.x = 164;
		playerOptionsPanel.y = 78;
		
		ChatPanel chatPanel = new ChatPanel(resourceRoot + "swf/mmo_ui.swf:ChatPanel");
		chatPanel.x = 10;
		stage.addChild(chatPanel.getContainer());
		ScreenUtils.bottom(stage, chatPanel.getContainer());
		
		// After bottom alignment the chat panel is raised by the hotbar's height, for example by
		// 80 for an 80-high hotbar, so it sits above the hotbar.
		chatPanel.y -= hotbarPanel.getContainer().height;
    }
 
	public virtual void setHealth(float value) {
		ProgressBar health = playerPanel.getWidgetByName("progress_health") as ProgressBar;
		health.progress = value/100f;
	}

	public virtual void setArmour(float value) {
		ProgressBar armour = playerPanel.getWidgetByName("progress_armour") as ProgressBar;
		armour.progress = value/100f;
	}
}
