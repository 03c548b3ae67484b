using System;
using System.Collections.Generic;
using System.Globalization;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// Wrapper class for Adobe Glyph List.
    /// </summary>
    internal static partial class AdobeGlyphList
    {
        /// <summary>
        /// Predefined character collections. 
        /// </summary>
        private static Dictionary<string, char> map;

        /// <summary>
        /// Check if name is supported in PDF.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Supports or not</returns>
        public static bool IsSupportedPdfName(string name)
        {
            return map.ContainsKey(name);
        }

        /// <summary>
        /// Gets the Unicode value according to the name.
        /// </summary>
        /// <param name="names">The input string.</param>
        /// <returns>Converted character.</returns>
        public static char GetUnicode(string names)
        {
            if (names == null)
            {
                return '\0';
            }
            // Glyph names may carry a suffix after a period, as in "a.sc" or "one.oldstyle"; only
            // the part before it is looked up. An index of 0 keeps the whole name, so ".notdef" is
            // looked up as is.
            int index = names.IndexOf('.');
            if (index > 0)
            {
                names = names.Substring(0, index);
            }
            // A name joined by underscores, as in "f_f_i", yields only its first component, so
            // "f_f_i" maps to the character for "f".
            string[] s = names.Split('_');
            if (s.Length != 0)
            {
                return GetUnicodeForName(s[0]);
            }
            return '\0';
        }

        /// <summary>
        /// Parse the string and convert into char.
        /// </summary>
        /// <param name="hex">The converted string.</param>
        /// <returns>Parsed characterS.</returns>
        private static char ParseHex(string hex)
        {
            try
            {
                return (char)int.Parse(hex, NumberStyles.HexNumber);
            }
            catch
            {
                return '\0';
            }
        }

        /// <summary>
        /// Gets the unicode for name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Converted Unicode</returns>
        private static char GetUnicodeForName(string name)
        {
            char unicode;
            if (map.TryGetValue(name, out unicode))
            {
                return unicode;
            }
            // "uni" names read exactly four hex digits after the prefix, so "uni0041" gives 'A'
            // and any further digits are ignored.
            if (name.StartsWith("uni"))
            {
                int startIndex = 0;
                name = name.Substring(3);
                if (startIndex + 4 <= name.Length)
                {
                    return ParseHex(name.Substring(startIndex, 4));
                }
                return '\0';
            }
            else if (name.StartsWith("u"))
            {
                // "u" names take every following character as hex, so "u1F600" parses beyond char
                // range and the cast keeps only its low 16 bits.
                return ParseHex(name.Substring(1, name.Length - 1));
            }
            // Names that are neither in the map nor start with "u" throw rather than return '\0'.
            throw new ArgumentException("The encoding is not supported.");
        }
    }
}
