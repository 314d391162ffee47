/*
 * Gives each type T one shared instance, created by the static constructor before Instance is
 * first read.
 */
using UnityEngine;

public class Singleton<T> where T : class, new() {
  public Singleton() {
  }
  static Singleton() {
    if (Singleton<T>.Instance == null) {
      Singleton<T>.Instance = System.Activator.CreateInstance<T>();
    }
  }
  
  public static T Instance{ get; private set; }

  /// <summary>
  /// Replaces Instance with a new object; references held elsewhere keep the old one.
  /// </summary>
  public virtual void Clear() {
    Singleton<T>.Instance = null;
    Singleton<T>.Instance = System.Activator.CreateInstance<T>();
  }
}
