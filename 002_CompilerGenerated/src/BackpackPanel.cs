/*
 * Fills backpack slots 1 to 8 with item icons from the shared asset root and makes the close
 * button hide the panel. The hotbar's backpack button shows it again.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;


[Serializable]
public class BackpackPanel : SlotPanel {

	public BackpackPanel(string uri) : base(uri) {
		name = "BackpackPanel";
	}

	protected override void OnInit() {

		setItemIcon(1, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:shotgun", "2");
		setItemIcon(2, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:coins", "99");
		setItemIcon(3, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:speed", "2");
		setItemIcon(4, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:life", "1");
		setItemIcon(5, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:healthpack", "0");
		setItemIcon(6, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:ammo", "1000");
		setItemIcon(7, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:ammo", "500");
		setItemIcon(8, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:sniper", "1");

		// HotbarPanel.onToggleBackpack flips this same container's visible flag through
		// MyGUI.instance.
		Button btn_close = getWidgetByName("btn_close") as Button;
		btn_close.addEventListener(MouseEvent.CLICK, (CEvent e) => onToggleVisible(e as MouseEvent));
		
	}

	protected virtual void onToggleVisible(MouseEvent e) {
		getContainer().visible = !(getContainer().visible);
	}

}
