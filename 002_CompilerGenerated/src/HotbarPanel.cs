/*
 * Sets up the hotbar. Two buttons toggle the player options and backpack panels through the MyGUI
 * singleton. Slots 0, 1, 3, 4 and 5 receive item icons: slot 0 from a DragableIcon built here, the
 * rest from asset paths.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

[Serializable]
public class HotbarPanel : SlotPanel {

	public HotbarPanel(string uri) : base(uri) {
		name = "HotbarPanel";
	}

	protected override void OnInit() {

		Button btn = null;
		btn = getWidgetByName("btn_playeroptions") as Button;
		btn.addEventListener(MouseEvent.CLICK, (CEvent e) => onTogglePlayerOptions(e as MouseEvent));

		btn = getWidgetByName("btn_backpack") as Button;
		btn.addEventListener(MouseEvent.CLICK, (CEvent e) => onToggleBackpack(e as MouseEvent));

        // Built directly so its label can be set before it goes into slot 0. Slot 2 stays empty.
        DragableIcon icon = new DragableIcon(MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:shotgun");
        icon.label = "1";
        setItemIcon(0, icon);

        setItemIcon(1, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:shield", "2");
		setItemIcon(3, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:grenade", "5");
		setItemIcon(4, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:grenadrpg", "1");
		setItemIcon(5, MyGUI.resourceRoot + "swf/mmo_ui.swf:ItemIcon:mine", "1");

	}

	/// <summary>
	/// Relies on MyGUI.Start having set instance and playerOptionsPanel; a click before that
	/// throws.
	/// </summary>
	protected virtual void onTogglePlayerOptions(MouseEvent e) {
		MyGUI.instance.playerOptionsPanel.getContainer().visible = !(MyGUI.instance.playerOptionsPanel.getContainer().visible);
	}

	protected virtual void onToggleBackpack(MouseEvent e) {
		MyGUI.instance.backpackPanel.getContainer().visible = !(MyGUI.instance.backpackPanel.getContainer().visible);
	}

}
