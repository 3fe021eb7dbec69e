/*
 * Lets an item icon be dragged onto drop targets. Mouse down starts the drag, fades the icon,
 * moves it onto the stage and listens on the stage for move and up events. Each move hit-tests the
 * pointer and fires a QUERY DragEvent at the object found, and a listener accepts by setting
 * acceptedTarget. On release, a DROP event goes to the accepting target; otherwise the icon
 * returns to its saved parent and position.
 */
using UnityEngine;
using System;

using pumpkin.display;
using pumpkin.text;
using pumpkin.events;

[Serializable]
public class DragableIcon : Widget {
	protected string m_Label;
	protected bool m_Active;
	protected MovieClip m_Btn;
	protected Vector2 m_StartPos;
	protected object m_ValidDropTarget;
	protected DisplayObjectContainer m_RestoreContainer;
	public DropSlot slot;

	/// <summary>
	/// Leaves initialisation to the caller, who must call initFromMovieClip before label or active
	/// is used.
	/// </summary>
	public DragableIcon() {
	}

	public DragableIcon(string uri) {
		skin = Skin.instance;
		this.initFromMovieClip(new MovieClip(uri));
	}

	public DragableIcon(string uri, Skin skin) {
		this.skin = skin;
		this.initFromMovieClip(new MovieClip(uri));
	}

	public override void OnInitFromMovieClip(MovieClip movieClip) {
		m_Container = movieClip;
		this.name = movieClip.name;

		m_Btn = movieClip;
		m_Btn.stop();

		m_Btn.addEventListener(MouseEvent.MOUSE_DOWN, new EventDispatcher.EventCallback(onMouseDown));

		active = m_Active;
	}
	
	protected virtual void onMouseDown(CEvent e) {
		this.startDrag();

		this.movieClip.alpha = 0.4f;
		this.movieClip.mouseEnabled = false;
		m_Btn.stage.addEventListener(MouseEvent.MOUSE_MOVE, new EventDispatcher.EventCallback(onMouseMove));
		m_Btn.stage.addEventListener(MouseEvent.MOUSE_UP, new EventDispatcher.EventCallback(onMouseUp));

		// The parent is saved before addChild moves the icon onto the stage, so a rejected drop
		// can put it back.
		m_RestoreContainer = this.getContainer().parent;

		m_Btn.stage.addChild(this.getContainer());
		m_StartPos.x = this.x;
		m_StartPos.y = this.y;
	}

	protected virtual void onMouseMove(CEvent e) {
		_checkDragTarget();
	}

	protected virtual void onMouseUp(CEvent e) {
		this.stopDrag();

		// A fresh check at release decides the outcome. m_ValidDropTarget is only non-null when a
		// hit object was found, so dropTarget is never null in the else branch.
		DisplayObject dropTarget = _checkDragTarget();
		if (m_ValidDropTarget == null) {
			this.x = m_StartPos.x;
			this.y = m_StartPos.y;
			m_RestoreContainer.addChild(this.getContainer());
		} else {
			DragEvent dropEvent = new DragEvent(DragEvent.DROP, true, true);
			dropEvent.acceptedTarget = m_ValidDropTarget;
			dropEvent.draggedSource = this;

			dropTarget.fireEvent(dropEvent);

			// A listener on the target can cancel the drop, and the icon then does not dispatch it
			// again.
			if (!dropEvent.isCancelled())
				dispatchEvent(dropEvent);
		}

		this.movieClip.alpha = 1f;
		this.movieClip.mouseEnabled = true;

		m_ValidDropTarget = null;
		m_Btn.stage.removeEventListener(MouseEvent.MOUSE_MOVE, new EventDispatcher.EventCallback(onMouseMove));
		m_Btn.stage.removeEventListener(MouseEvent.MOUSE_UP, new EventDispatcher.EventCallback(onMouseUp));
	}

	/// <summary>
	/// Returns the object under the pointer and updates m_ValidDropTarget. Alpha is 1 over an
	/// accepting target and 0.4 otherwise, which shows whether a drop would succeed.
	/// </summary>
	protected virtual DisplayObject _checkDragTarget() {
		m_ValidDropTarget = null;

		DisplayObject dropTarget = m_Btn.stage.getObjectUnderPoint(new Vector2(m_Btn.stage.stageMouseX, m_Btn.stage.stageMouseY));

		if (dropTarget != null) {
			DragEvent queryEvent = new DragEvent(DragEvent.QUERY, true, true);
			queryEvent.draggedSource = this;
			dropTarget.fireEvent(queryEvent);
			m_ValidDropTarget = queryEvent.acceptedTarget;

			if (m_ValidDropTarget != null) {
				this.movieClip.alpha = 1f;
				OnQueryAccepted(queryEvent);
			} else {
				this.movieClip.alpha = 0.4f;
				OnQueryAcceptCancelled();
			}
		} else {
			this.movieClip.alpha = 0.4f;
			OnQueryAcceptCancelled();
		}

		return dropTarget;
	}

	protected virtual void OnQueryAccepted(DragEvent dragEvent) {
	}

	protected virtual void OnQueryAcceptCancelled() {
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


	public virtual bool active {
		get {
			return m_Active;
		}

		set {
			m_Active = value;
			DisplayObject child = m_Btn.getChildByName<DisplayObject>("active");
			if (child != null)
				child.visible = m_Active;
		}
	}
}
