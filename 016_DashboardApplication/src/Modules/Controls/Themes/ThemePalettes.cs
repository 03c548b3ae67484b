using System.Collections.Generic;

namespace DashboardApplication.Modules.Controls.Themes
{
    /// <summary>
    /// Series colours of the widgets in the light theme, "#RRGGBB", from the colour palette list.
    /// </summary>
    public static class LightTheme
    {
        public static IEnumerable<string> Palette
        {
            get
            {
                return new[]
                {
                    ColorPaletteList.Palette1, ColorPaletteList.Palette2, ColorPaletteList.Palette3, ColorPaletteList.Palette4,
                    ColorPaletteList.Palette5, ColorPaletteList.Palette6, ColorPaletteList.Palette7, ColorPaletteList.Palette8,
                    ColorPaletteList.Palette9, ColorPaletteList.Palette10, ColorPaletteList.Palette11, ColorPaletteList.Palette12,
                    ColorPaletteList.Palette13, ColorPaletteList.Palette14, ColorPaletteList.Palette15, ColorPaletteList.Palette16,
                    ColorPaletteList.Palette17, ColorPaletteList.Palette18, ColorPaletteList.Palette19, ColorPaletteList.Palette20
                };
            }
        }
    }

    /// <summary>
    /// Series colours of the widgets in the dark theme; the code names no other colours, so they
    /// are those of the light theme.
    /// </summary>
    public static class DarkTheme
    {
        public static IEnumerable<string> Palette
        {
            get { return LightTheme.Palette; }
        }
    }
}
