/*
 * Builds buff description text by joining a config's description, operator text and the given
 * value with no separators. Example: "Speed", "+" and "10" give "Speed+10". The id overload looks
 * the config up first.
 */
using UnityEngine;

public static class BuffTypeUtils {
  public static string GetFullDescription(int buffTypeId, string buffValue) {
    BuffTypeConfig buffType = BuffTypeConfig.Get(buffTypeId);
    return buffType.desc + buffType.desc_operator + buffValue;
  }
  
  public static string GetFullDescription(BuffTypeConfig buffType, string buffValue) {
    return buffType.desc + buffType.desc_operator + buffValue;
  }
  
  public static string GetFullDescriptionPart2(BuffTypeConfig buffType, string buffValue) {
    return buffType.desc_part2 + buffType.desc_operator + buffValue;
  }
  
}
