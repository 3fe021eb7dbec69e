/*
 * Empty Widget subclass that adds no members of its own.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

[System.Serializable]
public class Slider : Widget {
  public Slider() {
    
  }
}
