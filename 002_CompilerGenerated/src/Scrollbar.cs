/*
 * Scrollbar widget whose value runs from 0 to 1, built from "thumb", "track", "up" and "down"
 * children. The thumb is dragged along the track within a range narrowed by the thumb's own
 * extents, and the buttons step the value by scrollStep. Setting scrollPos clamps the value, moves
 * the thumb at once and raises CHANGED. With smoothScroll on, OnEnterFrame eases smoothScrollPos
 * toward the target and raises CHANGED on every eased frame.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.utils;

[System.Serializable]
public class Scrollbar : Widget {
  /// <summary>
  /// Fraction of the full range moved by each button press or repeat step.
  /// </summary>
  public float scrollStep;
  /// <summary>
  /// Seconds between steps while m_RepeatDir is nonzero.
  /// </summary>
  public float repearInterval;
  public bool smoothScroll;
  public bool horizontalScroll;
  
  protected string m_Label;
  protected MovieClip m_SliderBase;
  protected Button m_Thumb;
  protected MovieClip m_Track;
  protected Button m_UpButton;
  protected Button m_DownButton;
  
  /// <summary>
  /// Thumb travel limits along the scroll axis, in the track parent's coordinates.
  /// </summary>
  protected float m_SliderMin;
  protected float m_SliderMax;
  
  protected float m_Value;
  protected float m_SmoothValue;
  /// <summary>
  /// Value that the smoothed value eases toward when smoothScroll is on.
  /// </summary>
  protected float m_ScrollTarget;
  protected int m_RepeatDir;
  protected float m_RepeatTime;
  protected Vector2 m_ThumbOffset;
  
  public Scrollbar() {
    scrollStep = 0.1f;
    repearInterval = 0.1f;
    smoothScroll = true;
    horizontalScroll = true;
  }

  public override void OnInitFromMovieClip(MovieClip movieClip) {
    m_SliderBase = movieClip;
    
    MovieClip thumb = m_SliderBase.getChildByName<MovieClip>("thumb");
    if (thumb != null) {
      thumb.stop();
      
      thumb.addEventListener(MouseEvent.MOUSE_DOWN, onSliderDown);
      thumb.addEventListener(MouseEvent.MOUSE_ENTER, onGenericButtonEnter);
      thumb.addEventListener(MouseEvent.MOUSE_LEAVE, onGenericButtonLeave);
      
      m_Thumb = new Button();
      m_Thumb.name = thumb.name;
      m_Thumb.parent = this;
      m_Thumb.skin = skin;
      m_Thumb.initFromMovieClip(thumb);
      addWidget(m_Thumb);
    }else {
      Debug.LogWarning("Missing 'thumb' on '" + name + "'");
    }
    
    m_Track = m_SliderBase.getChildByName<MovieClip>("track");
    if (m_Track != null) {
      m_Track.visible = false;
      Rectangle r = m_Track.getBounds(m_Track.parent);
      
      // Orientation comes from the track's shape and overrides the constructor default: wider than
      // tall means horizontal.
      if (r.width > r.height) {
        horizontalScroll = true;
      }else {
        horizontalScroll = false;
      }

      if (horizontalScroll) {
        m_SliderMin = r.x;
        m_SliderMax = r.right;
      }else {
        m_SliderMin = r.y;
        m_SliderMax = r.bottom;
      }
      
      if (m_Thumb != null) {
        Rectangle thumbBounds = m_Thumb.getContainer().getBounds(null);
        
        if (horizontalScroll) {
          // Narrows travel so the thumb stays on the track. Example: track 0 to 200, thumb bounds
          // 0 to 20 gives travel 0 to 180.
          m_SliderMin += thumbBounds.x;
          m_SliderMax -= thumbBounds.right;
          
          // The cross-axis position is kept so dragging holds the thumb on its line.
          m_ThumbOffset.y = m_Thumb.getContainer().y;
        }else {
          m_SliderMin += thumbBounds.y;
          m_SliderMax -= thumbBounds.bottom;
          
          m_ThumbOffset.x = m_Thumb.getContainer().x;
        }
      }
    }
    
    MovieClip up = m_SliderBase.getChildByName<MovieClip>("up");
    if (up != null) {
      up.stop();
      
      up.addEventListener(MouseEvent.MOUSE_DOWN, onDecButtonDown);
      up.addEventListener(MouseEvent.MOUSE_ENTER, onGenericButtonEnter);
      up.addEventListener(MouseEvent.MOUSE_LEAVE, onGenericButtonLeave);
      
      m_UpButton = new Button();
      m_UpButton.name = up.name;
      m_UpButton.parent = this;
      m_UpButton.skin = skin;
      m_UpButton.initFromMovieClip(up);
      addWidget(m_UpButton);
      
    }else {
      Debug.LogWarning("Missing 'up' on '" + name + "'");
    }
    
    MovieClip down = m_SliderBase.getChildByName<MovieClip>("down");
    if (down != null) {
      down.stop();
      
      down.addEventListener(MouseEvent.MOUSE_DOWN, onIncButtonDown);
      down.addEventListener(MouseEvent.MOUSE_UP, onIncButtonUp);
      down.addEventListener(MouseEvent.MOUSE_ENTER, onGenericButtonEnter);
      down.addEventListener(MouseEvent.MOUSE_LEAVE, onGenericButtonLeave);
      
      m_DownButton = new Button();
      m_DownButton.name = down.name;
      m_DownButton.parent = this;
      m_DownButton.skin = skin;
      m_DownButton.initFromMovieClip(down);
      addWidget(m_DownButton);
      
    }else {
      Debug.LogWarning("Missing 'down' on '" + name + "'");
    }
    
    // m_Value already starts at 0, so the setter's equality check makes this a no-op; the explicit
    // thumb placement below is what positions the thumb.
    scrollPos = 0;
    _setThumbPos(0);
  }
  
  protected virtual void onIncButtonDown(CEvent e) {
    scrollPos += scrollStep;
  }
  
  protected virtual void onIncButtonUp(CEvent e) {
    m_RepeatDir = 0;
  }
  
  protected virtual void onDecButtonDown(CEvent e) {
    scrollPos -= scrollStep;
  }
  
  protected virtual void onDecButtonUp(CEvent e) {
    m_RepeatDir = 0;
  }
  
  protected override void OnEnterFrame(CEvent e) {
    // Auto-repeat: one step each time repearInterval seconds have passed since the last step.
    if (m_RepeatDir != 0 && (Time.time - m_RepeatTime > repearInterval)) {
      m_RepeatTime = Time.time;
      
      scrollPos += m_RepeatDir * scrollStep;
    }
    
    if (smoothScroll && m_SmoothValue != m_ScrollTarget) {
      // Moves a share of 10 times the frame time toward the target, about 17% per frame at 60 fps.
      float v = Interpolation.lerpFloat(m_SmoothValue, m_ScrollTarget, 10 * Time.deltaTime);

      // Snaps to the target within 0.01 so easing ends and the inequality check stops firing.
      if (Mathf.Abs(v - m_ScrollTarget) < 0.01f) v = m_ScrollTarget;
      
      m_SmoothValue = v;
      
      _setValue(v);
      
      // Raised on each eased frame so listeners such as Panel can follow smoothScrollPos.
      dispatchEvent(new CEvent(CEvent.CHANGED));
    }
  }
  
  protected virtual void onSliderDown(CEvent e) {
    if (m_Thumb == null) return;
    
    if (horizontalScroll) {
      // A zero-height drag rectangle locks the thumb to the horizontal axis between the travel
      // limits.
      m_Thumb.startDrag(true, new Rect(m_SliderMin, m_ThumbOffset.y, m_SliderMax - m_SliderMin, 0));
    }else {
      m_Thumb.startDrag(true, new Rect(m_ThumbOffset.x, m_SliderMin, 0, m_SliderMax - m_SliderMin));
    }
    
    // Listening on the stage catches moves and the release even after the pointer leaves the
    // thumb; onSliderUp removes both listeners.
    if (m_Thumb.getContainer().stage != null) {
      m_Thumb.getContainer().stage.addEventListener(MouseEvent.MOUSE_MOVE, onSliderMove);
      m_Thumb.getContainer().stage.addEventListener(MouseEvent.MOUSE_UP, onSliderUp);
    }
  }
  
  protected virtual void onSliderMove(CEvent e) {
    if (m_Thumb == null) return;
    
    float barSize = m_SliderMax - m_SliderMin;

    float v = 0;
    if (horizontalScroll) {
      v = m_Thumb.getContainer().x - m_SliderMin;
    }else {
      v = m_Thumb.getContainer().y - m_SliderMin;
    }
    
    // Example: travel 10 to 110 with the thumb at x 60 gives 50 / 100 = 0.5.
    scrollPos = v / barSize;
  }
  
  protected virtual void onSliderUp(CEvent e) {
    if (m_Thumb == null) return;
    
    float barSize = m_SliderMax - m_SliderMin;
    
    float v = 0;
    if (horizontalScroll) {
      v = m_Thumb.getContainer().x - m_SliderMin;
    }else {
      v = m_Thumb.getContainer().y - m_SliderMin;
    }
    
    scrollPos = v / barSize;

    if (m_Thumb.getContainer().stage != null) {
      m_Thumb.getContainer().stage.removeEventListener(MouseEvent.MOUSE_MOVE, onSliderMove);
      m_Thumb.getContainer().stage.removeEventListener(MouseEvent.MOUSE_UP, onSliderUp);
    }
  }
  
  public virtual float scrollPos {
    get { return m_Value;  }
    set {
      // Equal values are ignored, so no CHANGED is raised for them.
      if (m_Value != value) {
        if (value > 1) value = 1;
        if (value < 0) value = 0;
        
        m_Value = value;
        
        // Without smoothing, the eased value jumps straight to the new value; with it, only the
        // target changes and OnEnterFrame does the easing.
        if (!smoothScroll) {
          m_SmoothValue = value;
          _setValue(m_Value);
          _setThumbPos(m_Value);
        }else {
          m_ScrollTarget = value;
          _setThumbPos(m_Value); 
        }
        
        dispatchEvent(new CEvent(CEvent.CHANGED));
      }
    }
  }
  
  public virtual float smoothScrollPos {
    get { return m_SmoothValue;  }
  }
  
  /// <summary>
  /// Sets the eased value, clamped to the 0 to 1 range.
  /// </summary>
  protected virtual void _setValue(float p) {
    m_SmoothValue = p;
    
    if (m_SmoothValue < 0) m_SmoothValue = 0;
    if (m_SmoothValue > 1) m_SmoothValue = 1;
  }
  
  /// <summary>
  /// Places the thumb from m_Value: travel start plus the value's share of the travel length.
  /// </summary>
  protected virtual void _setThumbPos(float p) {
    float barSize = m_SliderMax - m_SliderMin;
    
    if (m_Thumb != null) {
      if (horizontalScroll) {
        m_Thumb.getContainer().x = m_SliderMin + m_ThumbOffset.x + barSize * m_Value;
      }else {
        m_Thumb.getContainer().y = m_SliderMin + m_ThumbOffset.y + barSize * m_Value;
      }
    }
  }
}
