// Stand-in for SharpKml.Base.Color32 (package not served here): a KML colour, read from aabbggrr hex.
using System.Globalization;

namespace SharpKml.Base
{
    public struct Color32
    {
        public Color32(byte alpha, byte blue, byte green, byte red)
        {
            Alpha = alpha;
            Blue = blue;
            Green = green;
            Red = red;
        }

        public byte Alpha { get; }

        public byte Blue { get; }

        public byte Green { get; }

        public byte Red { get; }

        /// <summary>
        /// KML writes alpha, blue, green, red: "ff0000ff" is opaque red. Gives null unless the text
        /// is 8 hex digits (an optional leading '#' is skipped).
        /// </summary>
        internal static Color32? Parse(string text)
        {
            var hex = (text ?? "").Trim().TrimStart('#');
            uint value;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return null;
            }
            return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }
}
