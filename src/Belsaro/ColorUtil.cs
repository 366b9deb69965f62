/*
 * Colours from hex text: "RRGGBB" (opaque) or "RRGGBBAA", with or without a leading '#'.
 */
using System;
using UnityEngine;

namespace Belsaro
{
    public static class ColorUtil
    {
        public static Color ColorWithHex(string hex)
        {
            hex = hex.TrimStart('#');
            uint value = Convert.ToUInt32(hex, 16);
            if (hex.Length <= 6)
                value = (value << 8) | 0xFF;
            return new Color((value >> 24 & 0xFF) / 255f, (value >> 16 & 0xFF) / 255f, (value >> 8 & 0xFF) / 255f, (value & 0xFF) / 255f);
        }
    }
}
