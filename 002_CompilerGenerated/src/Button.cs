/*
 * Turns a two-frame clip into a button: frame 1 is the normal look and frame 2 is the hover or on
 * look. While on is true, the enter and leave handlers return early, so the clip stays on frame 2.
 * Clicks on the clip are sent again from the widget itself.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

[Serializable]
public class Button : Widget {
	protected string m_Label;
	protected bool m_On;
	protected MovieClip m_Btn;

	public override void OnInitFromMovieClip(MovieClip movieClip) {
		m_Container = movieClip;
		this.name = movieClip.name;

		m_Btn = movieClip;
		m_Btn.stop();
		m_Btn.gotoAndStop(1);
		m_Btn.buttonMode = true;

		m_Btn.addEventListener(MouseEvent.CLICK, new EventDispatcher.EventCallback(onClick));
		m_Btn.addEventListener(MouseEvent.MOUSE_ENTER, new EventDispatcher.EventCallback(onButtonEnter));
		m_Btn.addEventListener(MouseEvent.MOUSE_LEAVE, new EventDispatcher.EventCallback(onButtonLeave));

		// Reapplies the stored on state after the reset to frame 1.
		on = m_On;
	}

	protected virtual void onClick(CEvent e) {
		object currentTarget = e.currentTarget;
		// currentTarget is switched to the widget for this dispatch and then restored, so later
		// listeners on the clip still see the clip.
		e.currentTarget = this;
		this.dispatchEvent(e);
		e.currentTarget = currentTarget;
	}

	protected virtual void onButtonEnter(CEvent e) {
		if (m_On)
			return;

		MovieClip mc = e.currentTarget as MovieClip;
		if (mc != null) {
			mc.gotoAndStop(2);
		}
	}

	protected virtual void onButtonLeave(CEvent e) {
		if (m_On)
			return;

		MovieClip mc = e.currentTarget as MovieClip;
		if (mc != null) {
			mc.gotoAndStop(1);
		}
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

	public virtual bool on {
		get {
			return m_On;
		}

		set {
			m_On = value;
			if (m_On == true) {
				m_Btn.gotoAndStop(2);
			} else {
				m_Btn.gotoAndStop(1);
			}
		}

	}
}
