/*
 * Serializable holder for a tab's content position and vertical scroll value, with no behaviour.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

[System.Serializable]
public class TabPanelState {
  public Vector2 contentPos;
  public float scrollV;
  
  public TabPanelState() {
  }
}
