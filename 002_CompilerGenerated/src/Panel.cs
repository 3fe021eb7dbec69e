/*
 * Turns a movie clip into a scrolling panel by sorting its named children. A "clip" child sets the
 * visible clip rectangle, and a "content" child becomes a nested Panel inside a clipping
 * container. "bounds" and "inner_clip" children record extents, "dragarea" starts a drag, and any
 * other movie clip the skin maps to a class becomes a child widget. Scrollbars found at init feed
 * their eased positions into scrollH and scrollV, which shift the content against the clip
 * rectangle.
 */
using pumpkin.display;
using pumpkin.swf;
using pumpkin.events;
using pumpkin.geom;
using UnityEngine;

[System.Serializable]
public class Panel : Widget {
  public Scrollbar scroll_h;
  public Scrollbar scroll_v;
  public Rect contentBounds;
  public Rect contentParentBounds;
  public Vector2 contentPos;
  public Vector2 contentOffset;
  protected Vector2 m_ScrollPos;

  protected DisplayObjectContainer clippingContainer;

  public Panel() {
    
  }

  public Panel(string uri) {
    init(uri);
  }

  public Panel(string uri, Skin skin) {
    this.skin = skin;
    initFromMovieClip(new MovieClip(uri));
  }

  public virtual void init(string uri) {
    skin = Skin.instance;
    initFromMovieClip(new MovieClip(uri));
  }

  /// <summary>
  /// Each branch chooses what is returned for the child: null for the "clip", "bounds" and
  /// "inner_clip" shapes and for rejected content, the clipping container for accepted content, and
  /// the child itself for skinned widgets.
  /// </summary>
  protected override DisplayObject doImportDisplayObject(MovieClip movieClip, DisplayObject child) {
    if (child.name == "clip") {
      Rectangle bounds = child.getBounds(movieClip);
            
      // Measured in the panel clip's own coordinates, so it can serve directly as the clip
      // rectangle of the container holding the content.
      contentClipRect = bounds.rect;
      
      // Children can arrive in either order: if "content" came first, its clipping container
      // already exists and must be updated here; otherwise createPanel applies this rectangle when
      // it builds the container.
      if (clippingContainer != null)
        clippingContainer.clipRect = contentClipRect;

      return null;
    }else if (child.name == "content") {
      // prevent duplicates
      if (content != null) {
        return null;
      }

      if (!(child is MovieClip)) {
        return null;
      }
      
      // createPanel always leaves clippingContainer non-null, so the value returned below is set.
      content = createPanel(child as MovieClip);
      // The authored position is the scroll origin; scrollH and scrollV offset the content from
      // it.
      contentPos.x = child.x;
      contentPos.y = child.y;
      
      return clippingContainer;
    }else if (child.name == "bounds") {
      Rectangle bounds = child.getBounds(movieClip);
      // The same shape measured in the parent's coordinates; an enclosing panel reads this as this
      // panel's size when scrolling it.
      Rectangle parentBounds = child.getBounds(movieClip.parent);
      
      contentBounds = bounds.rect;
      contentParentBounds = parentBounds.rect;

      return null;
    }else if (child.name == "inner_clip") {
      Rectangle bounds = child.getBounds(movieClip);
      
      contentBounds = bounds.rect;
      
      getContainer().clipRect = contentBounds;
      
      return null;
    }
    
    // Made fully transparent, then still passed through the widget lookup below.
    if (child.name == "dragarea") {
      child.addEventListener(MouseEvent.MOUSE_DOWN, onDragAreaDown);
      child.alpha = 0;
    }
    
    if (child is MovieClip) {
      var mcChild = child as MovieClip;
      
      string childClassName = mcChild.getSymbolName();
      
      if (skin == null) {
        Debug.LogError("Null Widget.skin on '" + name + "'");
        return child;
      }
      
      // Lookup by exported symbol name first, then by prefix of the instance name.
      Widget widget = skin.instanceWidget(childClassName);
      
      if (widget == null) {
        widget = skin.instanceWidgetByNamePrefix(child.name);
      }
      
      if (widget != null) {
        widget.name = child.name;
        widget.skin = skin;
        widget.parent = this;
        widget.initFromMovieClip(child as MovieClip);
        m_Widgets.Add(widget);
        return child;
      }
    }
    
    
    // Children the skin does not recognise go to the OnImportDisplayObject hook.
    return OnImportDisplayObject(movieClip, child);
  }
  
  protected virtual void onDragAreaDown(CEvent e) {
    startDrag(true);
  }

  /// <summary>
  /// Falls back to a plain Panel when the skin has no class for the symbol, or has one not derived
  /// from Panel (with a warning).
  /// </summary>
  protected virtual Panel createPanel(MovieClip child) {
    Panel panel = null;
    
    Widget widget = skin.instanceWidget(child.getSymbolName());
    if (widget != null) {
      if (!(widget is Panel)) {
        Debug.LogWarning("Skin class registered with class '" + child.getSymbolName() + "' is not based off a Panel class");
        panel = new Panel();
      }else {
        panel = widget as Panel;
      }
    }else {
      panel = new Panel();
    }
    
    panel.name = child.name + "(Panel)";
    panel.parent = this;
    panel.skin = skin;
    panel.initFromMovieClip(child);

    if (clippingContainer == null) {
      clippingContainer = new DisplayObjectContainer();
    }

    clippingContainer.clipRect = contentClipRect;
    clippingContainer.addChild(panel.getContainer());

    return panel;
  }
  
  protected override void onInternalInit() {
    // Both bars start at 0, and the matching scroll offset is applied at once.
    scroll_h = getWidgetByName("scroll_h") as Scrollbar;
    if (scroll_h != null) {
      scroll_h.addEventListener(CEvent.CHANGED, onScrollHBarChanged);
      scroll_h.scrollPos = 0;
      scrollH = 0;
    }
    
    scroll_v = getWidgetByName("scroll_v") as Scrollbar;
    if (scroll_v != null) {
      scroll_v.addEventListener(CEvent.CHANGED, onScrollVBarChanged);
      scroll_v.scrollPos = 0;
      scrollV = 0;
    }
    
    base.onInternalInit();
  }

  protected virtual void onScrollHBarChanged(CEvent e) {
    var bar = e.currentTarget as Scrollbar;
    // Uses the eased value, so the content follows the bar's smoothing rather than jumping to the
    // target.
    scrollH = bar.smoothScrollPos;
  }
  
  protected virtual void onScrollVBarChanged(CEvent e) {
    var bar = e.currentTarget as Scrollbar;
    scrollV = bar.smoothScrollPos;
  }

  public virtual float scrollH {
    get { return m_ScrollPos.x; }
    set {
      m_ScrollPos.x = value;
      
      if (content == null) {
        return;
      }

      // Prefers the content's recorded "bounds" size and measures the live container only when
      // none was recorded (width 0 or less).
      Rect b = content.contentParentBounds.width <= 0 ? content.getContainer().getBounds(m_Container).rect : content.contentParentBounds;
      
      float width = b.width - contentClipRect.width;
      
      // Example: content 500 wide, clip 200 wide gives a range of 300; value 0.5 puts content at
      // contentPos.x - 150, rounded up to whole pixels.
      content.x = Mathf.Ceil(contentPos.x + -( width * value));
    }
  }

  public virtual float scrollV {
    get { return m_ScrollPos.y; }
    set {
      m_ScrollPos.y = value;
      
      if (content == null) {
        return;
      }

      Rect b = content.contentParentBounds.width <= 0 ? content.getContainer().getBounds(m_Container).rect : content.contentParentBounds;

      float height = b.height - contentClipRect.height;
      
      content.y = Mathf.Ceil(contentPos.y + -( height * value));
    }
  }
  
  public virtual float contentWidth {
    get {
      // Measured live in this panel's container coordinates, not from the recorded bounds.
      Rectangle actualBounds = content.getContainer().getBounds(m_Container);
      return actualBounds.width;
    }
  }
  
  public virtual float contentHeight {
    get {
      Rectangle actualBounds = content.getContainer().getBounds(m_Container);
      return actualBounds.height;
    }
  }
}
