/*
 * Draws progress from 0 to 1 in one of two ways. A "bar" clip is placed in a container whose clip
 * rectangle is narrowed to the progress fraction. Alternatively, a "bar_left" clip slides right
 * under the "clip" region. When both are present only "bar" is used.
 */
using pumpkin.display;
using pumpkin.events;
using UnityEngine;

[System.Serializable]
public class ProgressBar : Widget {
  protected float m_Value;
  protected Rect m_ClipRect;
  protected MovieClip m_Bar;
  protected MovieClip m_BarLeft;
  protected float m_LeftStartX;
  protected DisplayObjectContainer m_BarContainer;
  
  public ProgressBar() {
  }

  public override void OnInitFromMovieClip(MovieClip movieClip) {
    m_BarContainer = new DisplayObjectContainer();
    getContainer().addChild(m_BarContainer);
    
    MovieClip clip = movieClip.getChildByName<MovieClip>("clip");
    MovieClip bar = movieClip.getChildByName<MovieClip>("bar");
    if (bar != null) {
      if (clip != null) {
        // Taken in the widget container's coordinates, the same space the bar container is clipped
        // in.
        m_ClipRect = clip.getBounds(getContainer()).rect;
        m_BarContainer.clipRect = m_ClipRect;
      }
      
      m_Bar = bar;
      m_BarContainer.addChild(m_Bar);
    }
    
    MovieClip barLeft = movieClip.getChildByName<MovieClip>("bar_left");
    if (barLeft != null && bar != null) {
      Debug.LogWarning("Ignoring 'bar_left' on '" + name + "' because 'bar' already exists!");
    }else if (barLeft != null) {
      if (clip != null) {
        m_ClipRect = clip.getBounds(getContainer()).rect;
        m_BarContainer.clipRect = m_ClipRect;
      }
      
      // The start lies one clip width left of the authored position. Example: x 10 with clip width
      // 100 starts at -90; progress 0.25 moves it to -65.
      m_LeftStartX = barLeft.x - m_ClipRect.width;
      m_BarLeft = barLeft;
      m_BarContainer.addChild(m_BarLeft);
    }
  }

  public virtual float progress {
    get { return m_Value; }
    set {
      // Out-of-range values are clamped to 0 and 1 before the visuals are updated.
      if (value > 1) value = 1;
      if (value < 0) value = 0;

      m_Value = value;
      
      if (m_Bar != null) {
        // Only the width scales, so the bar is revealed from its left edge.
        m_BarContainer.clipRect = new Rect(m_ClipRect.x, m_ClipRect.y, m_ClipRect.width * m_Value, m_ClipRect.height);
      }
      
      if (m_BarLeft != null) {
        m_BarLeft.x = m_LeftStartX + m_ClipRect.width * m_Value;
      }
    }
  }
}
