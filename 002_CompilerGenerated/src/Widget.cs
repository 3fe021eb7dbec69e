/*
 * Wraps a display container and turns a Flash MovieClip into a widget tree. initFromMovieClip
 * adopts the clip and passes every child through the import hook, which may keep, replace or drop
 * it. It then adds a per-frame listener and runs the init hooks, in that order. Child widgets are
 * kept in a list, and adding, removing and lookup are forwarded to a separate content panel when
 * one is set. The per-frame handler moves the container with the mouse while dragging, clamped to
 * a rectangle, before calling OnEnterFrame.
 */
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using System;

[Serializable]
public class Widget : EventDispatcher {
    
    public string name;
    public Widget parent;
    /// <summary>
    /// When set to a panel other than this one, addWidget, removeWidget and getWidgetByName act on
    /// it instead.
    /// </summary>
    public Panel content;
    public Rect contentClipRect;

    public Skin skin;

    protected List<Widget> m_Widgets;
    protected DisplayObjectContainer m_Container;

    protected bool m_Dragging = false;
    protected Vector2 m_DragStartPos;
    /// <summary>
    /// Holds the allowed range for the container's x and y while dragging; x runs from rect.x to
    /// rect.x+width.
    /// </summary>
    protected Rect m_DragConstrainRect;

    public Widget() {
        m_Widgets = new List<Widget>();
        m_Container = new DisplayObjectContainer();
        m_Container.name = "WidgetContainer";
    }

    // Initializing the root of a heirarchy
    protected virtual void onInternalInit() {
        OnInit();
    }

    protected virtual void OnInit() {

    }
    protected virtual void OnEnterFrame(CEvent e) {

    }

    public virtual void initFromMovieClip(MovieClip movieClip) {
        // Calling again with the clip already adopted does nothing, so the enter-frame listener is
        // never added twice.
        if (m_Container == movieClip) return;
        m_Container = movieClip;
        OnInitFromMovieClip(movieClip);
        m_Container.addEventListener(CEvent.ENTER_FRAME, _onEnterFrame);

        onInternalInit();
    }

    public virtual void OnInitFromMovieClip(MovieClip movieClip) {

        // Gather the original children
        List<DisplayObject> children = new List<DisplayObject>();
        for (int i=0; i<movieClip.numChildren; i++) {
            children.Add(movieClip.getChildAt(i));
        }

        // Attempt to process it as a widget, or keep it as is if this fails
        // a widget can copy the original DisplayObject
        // and place it's own DisplayObject into the hierarchy
        for (int i=0; i<children.Count; i++) {
            DisplayObject oldChild = children[i];
            DisplayObject newChild = doImportDisplayObject(movieClip, oldChild);

            if (newChild == null) movieClip.removeChild(oldChild);

            // A replacement takes the old child's place in m_Container, which is this same clip
            // since it was adopted above; it is appended at the end unless the importer reorders
            // it.
            if (newChild != null && newChild != oldChild) {
                // Keep the old, remove it from the hierarchy however
                movieClip.removeChild(oldChild);
                // Add the child to the new container
                m_Container.addChild(newChild);
            }

        }

    }

    private void _onEnterFrame(CEvent e) {
        if (m_Dragging) {
            // m_DragStartPos is where the mouse grabbed the widget, so the grab point stays under
            // the cursor: grabbed 10 px from the origin with the parent mouse at 110 gives x =
            // 100.
            m_Container.x = m_Container.parent.mouseX - m_DragStartPos.x;
            m_Container.y = m_Container.parent.mouseY - m_DragStartPos.y;

            // Clamping, for example with Rect(0,0,200,100), keeps x within 0..200 and y within
            // 0..100.
            if (m_Container.x < m_DragConstrainRect.x) m_Container.x = m_DragConstrainRect.x;
            if (m_Container.x > m_DragConstrainRect.x+m_DragConstrainRect.width) m_Container.x = m_DragConstrainRect.x+m_DragConstrainRect.width;

            if (m_Container.y < m_DragConstrainRect.y) m_Container.y = m_DragConstrainRect.y;
            if (m_Container.y > m_DragConstrainRect.y+m_DragConstrainRect.height) m_Container.y = m_DragConstrainRect.y+m_DragConstrainRect.height;
        }
        OnEnterFrame(e);
    }

    protected virtual DisplayObject doImportDisplayObject(MovieClip movieClip, DisplayObject child) {
        return OnImportDisplayObject(movieClip, child);
    }

    protected virtual DisplayObject OnImportDisplayObject(MovieClip movieClip, DisplayObject child) {
        return child;
    }

    public virtual DisplayObjectContainer getContainer() { return m_Container; }
    public virtual MovieClip movieClip { get { return (m_Container is MovieClip)? m_Container as MovieClip : null; }}

    public virtual Widget createWidgetByClassName(string className, MovieClip fromObject) {

        // An unknown class name yields null, and nothing is added; the new widget keeps fromObject
        // as its container and does not add it anywhere else.
        Widget widget = skin.instanceWidget(className);
        if (widget != null) {
            widget.name = fromObject.name;
            widget.parent = this;
            widget.initFromMovieClip(fromObject);
            m_Widgets.Add(widget);
            return widget;
        }

        return null;
    }

    public virtual bool addWidget(Widget widget) {
        if (content != this && content != null) return content.addWidget(widget);
        if (m_Widgets.IndexOf(widget) != -1) return true;
        getContainer().addChild(widget.getContainer());
        // The widget is detached from its previous parent so that it is listed under only one
        // parent.
        if (widget.parent != null) widget.parent.removeWidget(widget);
        widget.parent = this;
        m_Widgets.Add(widget);
        widget.OnAddedToWidget(this);
        return false;
    }

    public virtual bool removeWidget(Widget widget) {
        if (content != this && content != null) return content.removeWidget(widget);
        int index = m_Widgets.IndexOf(widget);
        if (index == -1) return false;
        getContainer().removeChild(widget.getContainer());
        widget.parent = null;
        m_Widgets.RemoveAt(index);
        return true;
    }

    public virtual Widget getWidgetByName(string name) {
        for (int i=0; i<m_Widgets.Count; i++) {
            // The first name match in this widget's own list wins; the content panel is searched
            // only after that.
            if (m_Widgets[i].name != null && m_Widgets[i].name.CompareTo(name) == 0) return m_Widgets[i];
        }

        if (content != null && content != this) {
            Widget child = content.getWidgetByName(name);
            if (child != null) return child;
        }

        return null;
    }

    protected virtual void OnAddedToWidget(Widget parent) {

    }

    public static string dumpHierarchy(DisplayObjectContainer parent, int depth) {
        string str = string.Empty;
        string tabStr = string.Empty;
        // Each depth level indents by two spaces, so depth 2 prints "    [2] ".
        for (int i=0; i<depth; i++) tabStr += "  ";
        str += tabStr + "[" + depth + "] " + parent + "\n";
        // Text fields are printed but not descended into, and only container children are
        // recursed.
        if (parent is TextField) return str;
        for (int i=0; i<parent.numChildren; i++) 
        {
            var child = parent.getChildAt(i);
            if (child is DisplayObjectContainer) str += dumpHierarchy(child as DisplayObjectContainer, depth+1);
        }
        return str;
    }

    public virtual void startDrag() {
        // The default rectangle spans -99999 to 99999 on both axes, which in effect leaves the
        // drag unconstrained.
        startDrag(false, new Rect(-99999,-99999,199998,199998));
    }

    public virtual void startDrag(bool stopOnStageUp) {
        startDrag(stopOnStageUp, new Rect(-99999,-99999,199998,199998));
    }

    public virtual void startDrag(bool stopOnStageUp, Rect constrainRect) {
        // A second start while dragging is ignored, so the original grab point and rectangle are
        // kept.
        if (m_Dragging) return;
        m_Dragging = true;
        m_DragStartPos.x = m_Container.mouseX;
        m_DragStartPos.y = m_Container.mouseY;
        m_DragConstrainRect = constrainRect;
        // Without a stage, or without stopOnStageUp, the drag continues until stopDrag is called.
        if (stopOnStageUp && m_Container.stage != null) m_Container.stage.addEventListener(MouseEvent.MOUSE_UP, onDragStageMouseUp);
    }

    protected virtual void onDragStageMouseUp(CEvent e) {
        (e.currentTarget as EventDispatcher).removeEventListener(MouseEvent.MOUSE_UP, onDragStageMouseUp);
        stopDrag();
    }

    public virtual void stopDrag() {
        if (!m_Dragging) return;
        // The container stays where the last frame put it.
        m_Dragging = false;
    }

    // A simple button handler - make your own version!
    protected static void onGenericButtonEnter(CEvent e) {
        // Shows frame 2 on hover and frame 1 on leave; targets that are not MovieClips are
        // ignored.
        MovieClip btn = e.currentTarget as MovieClip;
        if (btn != null) btn.gotoAndStop(2);
    }

    protected static void onGenericButtonLeave(CEvent e) {
        MovieClip btn = e.currentTarget as MovieClip;
        if (btn != null) btn.gotoAndStop(1);
    }

    /// <summary>
    /// Position is read from and written to the container directly.
    /// </summary>
    public virtual float x { get { return m_Container.x; } set { m_Container.x = value; }}
    public virtual float y { get { return m_Container.y; } set { m_Container.y = value; }}
}
