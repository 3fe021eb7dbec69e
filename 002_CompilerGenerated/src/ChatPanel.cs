/*
 * Labels three chat tabs and tints the history text of tabs 2 and 3 red and green, leaving tab 1
 * in its default colour.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

[Serializable]
public class ChatPanel : TabPanel {

	public ChatPanel(string uri) : base(uri) {
		name = "ChatPanel";
	}

	protected override void OnInit() {
	
		setTabButtonLabel(1, "Friends");
		setTabButtonLabel(2, "Clan");
		setTabButtonLabel(3, "Combat");
		
		ChatPanelContent chat = null;
		// The as cast yields null unless MyGUI's registration made this tab content a
		// ChatPanelContent.
		chat = getWidgetByTabId(2) as ChatPanelContent;
		(chat.movieClip.getChildByName<TextField>("txt_history")).colorTransform = Color.red;
		
		chat = getWidgetByTabId(3) as ChatPanelContent;
		(chat.movieClip.getChildByName<TextField>("txt_history")).colorTransform = Color.green;
		
	}
	
}
