/*
 * Makes a clip into an item slot that accepts dragged icons only while empty. It answers QUERY
 * events only when no item is held, records the item on DROP, and sends drop and click events
 * again from itself.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.ui;
using pumpkin.events;
using pumpkin.text;

[Serializable]
public class DropSlot : Widget {
	public Widget item;
	protected string m_Label;
	protected MovieClip m_Btn;

	public virtual bool used {
		get {
			return !(item == null);
		}
	}

	public override void OnInitFromMovieClip(MovieClip movieClip) {
		m_Container = movieClip;
		this.name = movieClip.name;
		
		// get a reference to our movieclip that we created from .fla
		m_Btn = movieClip;
		m_Btn.stop();

		ScreenUtils.createButton(m_Btn, new EventDispatcher.EventCallback(onClick));
		m_Btn.addEventListener(DragEvent.QUERY, new EventDispatcher.EventCallback(onDragQuery));
		m_Btn.addEventListener(DragEvent.DROP, new EventDispatcher.EventCallback(onDrop));
	}

	protected virtual void onDragQuery(CEvent e) {
		DragEvent de = e as DragEvent;

		// A held item makes the slot refuse further drags by leaving acceptedTarget unset.
		if (used)
			return;

		de.acceptedTarget = this;
	}

	protected virtual void onDrop(CEvent e) {
		// Storing a non-null widget here makes used true, so later queries are refused.
		item = (e as DragEvent).draggedSource as Widget;
		e.currentTarget = this;
		this.dispatchEvent(e);
	}

	protected virtual void onClick(CEvent e) {
		object currentTarget = e.currentTarget;
		e.currentTarget = this;
		this.dispatchEvent(e);
		e.currentTarget = currentTarget;
	}

	public virtual string label {
		get {
			return m_Label;
		}

		set {
			m_Label = value;
			TextField txt = m_Btn.getChildByName<TextField>("txt");
			if (txt != null)
				txt.text = m_Label;
		}

	}
}
