/*
 * Holds twenty color constants, Palette1 to Palette20, as #RRGGBB hex strings inside a
 * MapColorList region. Being const, the values are inlined into callers at compile time. The hex
 * digits mix upper and lower case, so any string comparison against them must ignore case.
 */
namespace DashboardApplication.Modules.Controls.Themes
{
  public static class ColorPaletteList
  {
    #region MapColorList

    public const string Palette1 = "#77A7FB";
    public const string Palette2 = "#E57368";
    public const string Palette3 = "#FBCB43";
    public const string Palette4 = "#34B67A";
    public const string Palette5 = "#F1AB68";
    public const string Palette6 = "#6CC2D9";
    public const string Palette7 = "#195962";
    public const string Palette8 = "#E18878";
    public const string Palette9 = "#1AA27D";
    public const string Palette10 = "#BFAAC7";
    public const string Palette11 = "#89695e";
    public const string Palette12 = "#a5c77f";
    public const string Palette13 = "#f48fb1";
    public const string Palette14 = "#90caf9";
    public const string Palette15 = "#cc4452";
    public const string Palette16 = "#A8E1F4";
    public const string Palette17 = "#F7D5D1";
    public const string Palette18 = "#FDEAB3";
    public const string Palette19 = "#C2E9D7";
    public const string Palette20 = "#FAE5D1";

    #endregion

  }
}
