/*
 * Empty subclass of MovieClipOverlayCameraBehaviour that adds no members of its own.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;

[System.Serializable]
public class RootWidget : MovieClipOverlayCameraBehaviour {
  
  public RootWidget() {
    
  }
}
