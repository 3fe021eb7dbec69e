/*
 * Registry that maps exported symbol names and instance-name prefixes to widget types, and creates
 * widgets from them through Activator using a parameterless constructor. createDefault stores a
 * new registry in the static instance field that Panel.init reads. Lookups return null for a null
 * key, an unregistered name, or a type not derived from Widget.
 */
using System;
using System.Collections.Generic;
using pumpkin.display;
using UnityEngine;

[System.Serializable]
public class Skin {
  
  [System.NonSerialized]
  public static Skin instance;
  
  protected Dictionary<string, System.Type> m_Classes;
  protected Dictionary<string, System.Type> m_PrefixNameClasses;
  
  public Skin() {
    m_Classes = new Dictionary<string, Type>();
    m_PrefixNameClasses = new Dictionary<string, Type>();
  }
  
  public static Skin createDefault() {
    instance = new Skin();
    return instance;
  }
  
  public virtual void registerClass(string exportName, System.Type widgetClass) {
    // Registering the same name again replaces the earlier type.
    m_Classes[exportName] = widgetClass;
  }
  
  public virtual void registerNamePrefix(string prefixName, System.Type widgetClass) {
    m_PrefixNameClasses[prefixName] = widgetClass;
  }
  
  public virtual Widget instanceWidget(string exportName) {
    if (exportName == null) {
      return null;
    }
    
    if (!m_Classes.ContainsKey(exportName)) {
      return null;
    }
    
    // Activator.CreateInstance throws if the type has no public parameterless constructor.
    object o = Activator.CreateInstance(m_Classes[exportName]);
    
    if (!(o is Widget)) {
      Debug.Log("Registered widget '" + exportName + "' is not based off a Widget class");
      return null;
    }
    
    return o as Widget;
  }
  
  public virtual Widget instanceWidgetByNamePrefix(string nameToMatch) {
    if (nameToMatch == null) {
      return null;
    }
    
    System.Type type = null;
    
    // Every key is tested; when several prefixes match, the last one enumerated wins.
    foreach (string currentClassName in m_PrefixNameClasses.Keys) {
      if (nameToMatch.StartsWith(currentClassName)) {
        type = m_PrefixNameClasses[currentClassName];
      }
    }
    
    if (type == null) {
      return null;
    }
    
    object o = Activator.CreateInstance(type);
    
    if (!(o is Widget)) {
      Debug.LogWarning("Registered widget '" + type + "' is not based off a Widget class");
      return null;
    }
    
    return o as Widget;
  }
}
