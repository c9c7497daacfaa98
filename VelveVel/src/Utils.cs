using System;
using System.Windows.Media;

namespace VelveVel
{
    static class Utils
    {
        /// <summary>
        /// On a little-endian machine byte 3 is the top byte, so the int reads as 0xAARRGGBB:
        /// 0xFF336699 gives alpha FF, red 33, green 66, blue 99.
        /// </summary>
        internal static Color ColorFromInt(int value)
        {
            var colorbytes = BitConverter.GetBytes(value);
            return Color.FromArgb(colorbytes[3], colorbytes[2], colorbytes[1], colorbytes[0]);
        }

        internal static Brush BrushFromInt(int value)
        {
            return new SolidColorBrush(ColorFromInt(value));
        }
    }
}
