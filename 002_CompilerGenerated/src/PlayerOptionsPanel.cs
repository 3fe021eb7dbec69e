/*
 * Labels four option tabs, puts an item icon in slot 0 of the slots widget and makes the close
 * button hide the panel. HotbarPanel's player options button toggles it back.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

[Serializable]
public class PlayerOptionsPanel : TabPanel {
		
	public PlayerOptionsPanel(string uri) : base(uri) {
		name = "PlayerOptionsPanel";
	}

	protected override void OnInit() {
		setTabButtonLabel(1, "Player Stats");
		setTabButtonLabel(2, "Currencies");
		setTabButtonLabel(3, "Map");
		setTabButtonLabel(4, "Shop");
		
		Button btn_close = getWidgetByName("btn_close") as Button;
		btn_close.addEventListener(MouseEvent.CLICK, (CEvent e) => onToggleVisible(e as MouseEvent));
		
		// The cast gives null unless MyGUI registered PlayerOptions_slots as SlotPanel beforehand.
		SlotPanel slots = getWidgetByName("slots") as SlotPanel;
		slots.setItemIcon(0, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:q", "1");
	}
	
	protected virtual void onToggleVisible(MouseEvent e) {
		getContainer().visible = !(getContainer().visible);
	}
	
}
