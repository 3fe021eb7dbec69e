/*
 * Shows one tab's content at a time inside a panel. At import, each "content_N" clip becomes a
 * hidden panel keyed by N, and its position is stored in a per-tab state. After import, the
 * matching "btn_tab_N" buttons are wired up and tab 1 is selected. Switching tabs hides the old
 * content, saves its scroll position and unpresses its button, then shows the new content and
 * restores its saved scroll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

/**
 * Panel with tab buttons to switch content
 */
[Serializable]
public class TabPanel : Panel {

	/// <summary>
	/// All three maps share the numeric suffix of the clip names as their key, so content_2 pairs
	/// with btn_tab_2.
	/// </summary>
	private Dictionary<int, Panel> tabs = new Dictionary<int, Panel>();
	private Dictionary<int, Button> tabButtons = new Dictionary<int, Button>();
	private Dictionary<int, TabPanelState> tabStates = new Dictionary<int, TabPanelState>();

	/// <summary>
	/// Is -1 while no tab is shown, which tells setTabIndex there is nothing to hide.
	/// </summary>
	protected int m_ActiveTabId = -1;

	public TabPanel(){ }

	public TabPanel(string uri) {
		this.skin = Skin.instance;
		this.initFromMovieClip(new MovieClip(uri));
	}

	public TabPanel(string uri, Skin skin) {
		this.skin = skin;
		this.initFromMovieClip(new MovieClip(uri));
	}

	protected override DisplayObject doImportDisplayObject(MovieClip movieClip, DisplayObject child) {

		// Returning null makes the import loop remove this un-numbered clip from the hierarchy.
		if (child.name == "content") {

			Debug.LogWarning("Ignoring 'content' on TabPanel '"+name+"' should be enumerated eg. content_1");
			return null;
		}

		// TAB CONTENTS
		if (child.name != null && child.name.StartsWith("content_")) {

			if (!(child is MovieClip)) return null;

			// The suffix becomes the tab id, for example "content_3" gives 3; a non-numeric suffix
			// makes Convert.ToInt32 throw a FormatException.
			int id = Convert.ToInt32(child.name.Substring("content_".Length));

			// Parse the tab contents
			Panel tab = this.createPanel(child as MovieClip);
			// Tabs stay hidden until setTabIndex selects them.
			tab.getContainer().visible = false;

			TabPanelState tabState = new TabPanelState();
			tabState.contentPos.x = child.x;
			tabState.contentPos.y = child.y;

			// Store them
			tabs[id] = tab;
			tabStates[id] = tabState;

			// Get rid of the original object, assumed to be a container
			getContainer().addChild(clippingContainer);

			// Puts the clipping container at the depth the original clip had, so the stacking
			// order is kept.
			clippingContainer.parent.setChildIndex(clippingContainer, child.parent.getChildIndex(child));
			
			return clippingContainer;
		}

		return base.doImportDisplayObject(movieClip, child);
	}

	protected override void onInternalInit() {

		// Find the tabs
		foreach (int id in tabs.Keys) {
			// Tabs without a matching button are skipped, so they can only be selected by code.
			Button btn = getWidgetByName("btn_tab_"+id) as Button;
			if (btn == null) continue;
			btn.addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(onTabButtonClick));
			tabButtons[id] = btn;
		}

		// If there is no content_1, this only logs "not found" and no tab is shown.
		this.setTabIndex(1);

		base.onInternalInit();
	}

	protected virtual void onTabButtonClick(CEvent e) {
		var button = e.currentTarget as Button;

		foreach (int tabid in tabButtons.Keys) {
			if (tabButtons[tabid] == button) {
				setTabIndex(tabid);
			}
		}
	}

	public virtual void setTabIndex(int tabId) {

		if (m_ActiveTabId == tabId)
			return;

		if (m_ActiveTabId != -1) {
			tabs[m_ActiveTabId].getContainer().visible = false;
			// Saves the outgoing tab's scroll so that returning to it restores the same view.
			tabStates[m_ActiveTabId].scrollV = this.scrollV;
			if (tabButtons.ContainsKey(m_ActiveTabId)) tabButtons[m_ActiveTabId].on = false;
		}
		
		if (!tabs.ContainsKey(tabId)) {
			Debug.Log("Tab '"+tabId+"' not found!");
			m_ActiveTabId = -1;
			return;
		}

		// Bring in the contents
		m_ActiveTabId = tabId;
		tabs[m_ActiveTabId].getContainer().visible = true;
		contentPos = tabStates[tabId].contentPos;
		content = tabs[m_ActiveTabId];

		// Restore scroll position
		this.scrollV = tabStates[tabId].scrollV;
		// The scrollbar is optional; without one, only scrollV is restored.
		if (scroll_v != null){
			scroll_v.scrollPos = tabStates[tabId].scrollV;
		}

		// Push the button
		if (tabButtons.ContainsKey(tabId)) tabButtons[tabId].on = true;
	}

	public virtual void setTabButtonLabel(int tabId, string labelStr){
		// An id with no button is ignored rather than throwing.
		if (!tabButtons.ContainsKey(tabId)) return;
		tabButtons[tabId].label = labelStr;
	}

	public virtual Widget getWidgetByTabId(int id) {
		return tabs[id];
	}
}
