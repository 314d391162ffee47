/*
 * Declares achievement kinds and lock states, plus an empty internal holder class.
 */
using UnityEngine;

public enum AchievementType {
  PlayCount,
  PlayTime,
}

public enum AchievementState {
  LOCK,
  UNLOCK,
}

internal class DataHolder {
  public DataHolder() {
  }
}
