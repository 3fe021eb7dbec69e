/*
 * Panel of drop slots that accepts dragged icons. It collects the child widgets named "slot_1" to
 * "slot_64" in numeric order and listens for drops on each. A drop onto one of its own slots snaps
 * the icon to the slot and records it. It also exposes overridable hooks for icons that are added,
 * moved or removed.
 */
using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using UnityEngine;

[System.Serializable]
public class SlotPanel : Panel {
  protected List<DragableIcon> items = new List<DragableIcon>();
  protected List<DropSlot> slots = new List<DropSlot>();
  
  public SlotPanel() {
    items = new List<DragableIcon>();
    slots = new List<DropSlot>();
  }
  
  public SlotPanel(string url) : base(url) {
  }

  protected override void onInternalInit() {
    
    // Missing numbers are skipped, so list indices close up and a slot's index is not its number
    // minus one when there are gaps.
    for (int i = 1; i <= 64; ++i) {
      DropSlot s = getWidgetByName("slot_" + i) as DropSlot;
      
      if (s != null) {
        s.addEventListener(DragEvent.DROP, onSlotDrop);
        slots.Add(s);
      }
    }
    
    base.onInternalInit();
  }
  
  public virtual void onSlotDrop(CEvent e) {
    var de = e as DragEvent;
    var s = de.acceptedTarget as DropSlot;
    var icon = de.draggedSource as DragableIcon;
    
    // The icon snaps to the slot and is re-parented into this panel's container before any
    // ownership check.
    icon.x = s.x;
    icon.y = s.y;
    
    getContainer().addChild(icon.getContainer());
    
    // Recorded only for slots belonging to this panel and icons not already tracked; slotId is the
    // slot's index in the collected list.
    if (s.parent == this) {
      int slotId = slots.IndexOf(s);
      if (items.IndexOf(icon) == -1) {
        setItemIcon(slotId, icon);
      }
    }
  }
  
  public virtual void onExistingItemDrop(CEvent e) {
    var de = e as DragEvent;
    var s = de.acceptedTarget as DropSlot;
    var icon = de.draggedSource as DragableIcon;
    
    // A drop onto one of this panel's slots counts as a move (reported with slot ids of -1). A
    // drop elsewhere untracks the icon and fires the removal hook.
    if (s.parent == this) {
      OnItemIconMoved(icon, -1, -1);
    }else {
      removeItemIcon(icon);
      OnItemIconRemoved(icon);
    }
  }
  
  public virtual void setItemIcon(int slotId, DragableIcon icon) {
    // An icon already tracked is ignored, so it is never added or announced twice.
    if (items.IndexOf(icon) != -1) {
      return;
    }

    // slotId indexes the collected slot list; an index outside it throws
    // ArgumentOutOfRangeException.
    DropSlot s = slots[slotId];
    
    icon.x = s.x;
    icon.y = s.y;

    items.Add(icon);
    
    addWidget(icon);
    
    OnItemIconAdded(icon);
  }
  
  public virtual void setItemIcon(int slotId, string uri, string label) {
    DragableIcon icon = new DragableIcon(uri);
    icon.label = label;
    setItemIcon(slotId, icon);
  }

  public virtual void removeItemIcon(DragableIcon icon) {
    items.Remove(icon);
  }
  
  public virtual void OnItemIconRemoved(DragableIcon icon) {
    
  }

  public virtual void OnItemIconAdded(DragableIcon icon) {
    
  }
  
  public virtual void OnItemIconMoved(DragableIcon icon, int fromSlotId, int toSlotId) {
  }
}
