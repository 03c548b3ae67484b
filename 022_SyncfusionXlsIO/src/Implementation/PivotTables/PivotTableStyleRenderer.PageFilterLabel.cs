/*
 * Builds a fresh cell format for a pivot table's page filter label, choosing its font, border and
 * fill from the built-in pivot style passed in. The method makes a new extended format tied to the
 * worksheet held in the partial class's wkSheet field. It creates a font, registers it in the
 * workbook's font list and points the format at it by index. One switch then writes fixed RGB
 * values for each style: text colour, thin top or bottom edges, a solid Color and PatternColor
 * pair, or a mix. A null or unmatched style returns the format with only that font index set, and
 * nothing here stores the result.
 */
using Syncfusion.XlsIO.Parser.Biff_Records;
using Syncfusion.XlsIO.Parser.Biff_Records.PivotTable;
using Syncfusion.XlsIO.Native;
using Syncfusion.XlsIO.Implementation.CellStyle;
using Syncfusion.XlsIO.Implementation.Collections.Services;
using Syncfusion.XlsIO.Implementation.XmlSerialization;
using Syncfusion.XlsIO.Implementation.Charts;
using Syncfusion.XlsIO.Parser.Biff_Records.Charts;
using Syncfusion.XlsIO.Implementation.XmlSerialization.Shapes;
using Syncfusion.XlsIO.DataStructures;
using Syncfusion.XlsIO.Implementation.Security;


namespace Syncfusion.XlsIO.Implementation.PivotTables
{
    public partial class PivotTableStyleRenderer
    {
        /// <summary>
        /// Takes a nullable style and returns a new ExtendedFormatImpl. Each call builds a new
        /// format object and hands a newly created font to InnerFonts.Add before any style value is
        /// read, so even a null style goes through that font registration.
        /// </summary>
        internal ExtendedFormatImpl GetPageFilterLabel(PivotBuiltInStyles? buildInStyles)
        {
            // Reads wkSheet's Application and Workbook, so the renderer's wkSheet must be set
            // before this is called; a null wkSheet throws here before any font work is done.
            ExtendedFormatImpl xfImpl = new ExtendedFormatImpl(wkSheet.Application, wkSheet.Workbook);
            // The as-cast gives null when the workbook is any other implementation, and the
            // CreateFont call below would then throw; the method reads CreateFont and InnerFonts
            // through this WorkbookImpl reference.
            WorkbookImpl workbookImpl = wkSheet.Workbook as WorkbookImpl;
            // Asks the workbook for a new font, passing null and false as they stand, and casts
            // the result to FontImpl so its inner Font record can be read two lines down.
            FontImpl fontImpl = workbookImpl.CreateFont(null, false) as FontImpl;
            // fontImpl is overwritten with the object InnerFonts.Add returns rather than kept as
            // the one passed in; if Add hands back a different instance, the index taken on the
            // next line is the one held by the collection.
            fontImpl = (workbookImpl.InnerFonts.Add(fontImpl) as FontImpl);
            // The format records its font by index, not by reference. This assignment comes before
            // the switch, so every write through xfImpl.Font below happens after the format has
            // been given this index.
            xfImpl.FontIndex = fontImpl.Font.Index;
            // buildInStyles is a nullable enum: a null value matches no case and, with no default
            // branch, goes straight to the return. The cases fall mostly into runs of seven within
            // each family (Light, Medium, Dark), and each run sets the same kinds of property with
            // different RGB triples; Light8 and Light15 are the exceptions noted below.
            switch (buildInStyles)
            {
                // Light1 to Light7 put a thin line on both the top and the bottom edge, in one
                // shared colour per style, over Calibri 11 text with no fill. For Light1 both
                // edges get RGB (128, 128, 128).
                case PivotBuiltInStyles.PivotStyleLight1:
                    // Calibri at size 11 is written in every case except Light15. The name and
                    // size are plain literals repeated in each case rather than a shared default,
                    // so changing the typeface means editing every case.
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    // Only EdgeTop and EdgeBottom are ever addressed in this method; no case sets
                    // the left, right or diagonal edges, so the label is framed above and below at
                    // most.
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    // Colour and line style are assigned separately for each edge. Every border
                    // written in this method uses ExcelLineStyle.Thin; no thicker or dashed style
                    // appears.
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light2 repeats the Light1 layout with RGB (79, 129, 189) on both edges. That
                // same triple comes back as the solid fill of Dark16, and the two are separate
                // literals, so changing one leaves the other as it is.
                case PivotBuiltInStyles.PivotStyleLight2:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)79, (int)129, (int)189);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)79, (int)129, (int)189);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light3 to Light7 continue the two-edge pattern, and their edge colours reappear
                // in the same order as the fills of Dark17 to Dark21. For example, Light3's (192,
                // 80, 77) is also Dark17's fill.
                case PivotBuiltInStyles.PivotStyleLight3:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)192, (int)80, (int)77);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)192, (int)80, (int)77);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleLight4:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)155, (int)187, (int)89);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)155, (int)187, (int)89);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleLight5:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)100, (int)162);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)100, (int)162);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleLight6:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)75, (int)172, (int)198);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)75, (int)172, (int)198);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light7 closes the bordered run. A new bordered style would need the colour and
                // the line style written for each edge, as every case here does, because nothing
                // is shared between cases.
                case PivotBuiltInStyles.PivotStyleLight7:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)247, (int)150, (int)70);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)247, (int)150, (int)70);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light8 is the bare case: Calibri 11 and nothing else, with no text colour,
                // border or fill. It is the only Light style that sets neither a colour nor a
                // border.
                case PivotBuiltInStyles.PivotStyleLight8:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    break;
                // Light9 to Light14 colour the label text instead of drawing borders or fills.
                // Light9 writes RGB (54, 96, 146) into Font.RGBColor, after the name and size.
                case PivotBuiltInStyles.PivotStyleLight9:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    // Color.FromArgb with three ints gives a fully opaque colour, so every colour
                    // set in this method has alpha 255.
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)54, (int)96, (int)146);
                    break;
                case PivotBuiltInStyles.PivotStyleLight10:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)150, (int)54, (int)52);
                    break;
                // Light11 uses (118, 147, 60). Each of Light9 to Light14 has its own triple, and
                // those six triples are repeated exactly by Light23 to Light28 further down.
                case PivotBuiltInStyles.PivotStyleLight11:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)118, (int)147, (int)60);
                    break;
                // Light12's (96, 73, 122) also appears as the fill of Dark26; the two are written
                // independently.
                case PivotBuiltInStyles.PivotStyleLight12:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)96, (int)73, (int)122);
                    break;
                case PivotBuiltInStyles.PivotStyleLight13:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)49, (int)134, (int)155);
                    break;
                // Light14's (226, 107, 10) ends the text-colour run. It is the same triple that
                // Light28 uses as text colour and Dark28 uses as fill.
                case PivotBuiltInStyles.PivotStyleLight14:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)226, (int)107, (int)10);
                    break;
                // Light15 is the only case in the method that sets no font name or size, so the
                // label keeps whatever the newly created font already carries for those. It draws
                // a thin bottom edge only, in RGB (166, 166, 166), over a fill of (217, 217, 217).
                case PivotBuiltInStyles.PivotStyleLight15:
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)166, (int)166, (int)166);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    // Color and PatternColor get the same value here and in every other case that
                    // sets a fill. No fill pattern itself is assigned anywhere in this method.
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    break;
                // Light16 to Light21 combine Calibri 11, a thin bottom edge and a solid fill, with
                // no top edge. In Light16 the edge is (149, 179, 215) and the fill is (220, 230,
                // 241).
                case PivotBuiltInStyles.PivotStyleLight16:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)149, (int)179, (int)215);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    // The fill (220, 230, 241) recurs as the edge colour of Medium2 and as the
                    // fill of Medium9, Medium16 and Dark9. Each is its own literal, so a palette
                    // change has to be made at every site.
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    break;
                case PivotBuiltInStyles.PivotStyleLight17:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)218, (int)150, (int)148);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    break;
                // Light18 puts a bottom edge of (196, 215, 155) over a fill of (235, 241, 222).
                // The fill triple recurs in Medium4, Medium11, Medium18 and Dark11.
                case PivotBuiltInStyles.PivotStyleLight18:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)196, (int)215, (int)155);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    break;
                case PivotBuiltInStyles.PivotStyleLight19:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)177, (int)160, (int)199);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    break;
                // Light20's bottom-edge triple, (218, 238, 243), is the one Medium6 uses for both
                // its edges and Medium13 uses as fill.
                case PivotBuiltInStyles.PivotStyleLight20:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)146, (int)205, (int)220);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)146, (int)205, (int)220);
                    break;
                // PatternColor is written before Color here, the reverse of Light15 to Light20;
                // the order of these two assignments varies from case to case throughout the
                // method.
                case PivotBuiltInStyles.PivotStyleLight21:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)250, (int)191, (int)143);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    break;
                // Light22 to Light28 mirror Light8 to Light14 and set text colour only. Light22
                // differs from Light8 by writing an explicit black, RGB (0, 0, 0), where Light8
                // sets no colour at all.
                case PivotBuiltInStyles.PivotStyleLight22:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    break;
                // Light23 to Light28 reuse, one for one, the text colours of Light9 to Light14;
                // Light23's (54, 96, 146) equals Light9's.
                case PivotBuiltInStyles.PivotStyleLight23:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)54, (int)96, (int)146);
                    break;
                case PivotBuiltInStyles.PivotStyleLight24:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)150, (int)54, (int)52);
                    break;
                case PivotBuiltInStyles.PivotStyleLight25:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)118, (int)147, (int)60);
                    break;
                case PivotBuiltInStyles.PivotStyleLight26:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)96, (int)73, (int)122);
                    break;
                case PivotBuiltInStyles.PivotStyleLight27:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)49, (int)134, (int)155);
                    break;
                case PivotBuiltInStyles.PivotStyleLight28:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)226, (int)107, (int)10);
                    break;
                // Medium1 to Medium7 return to thin top and bottom edges with no fill, like Light1
                // to Light7, but with pale triples; Medium1 uses (217, 217, 217) on both edges.
                // Here the bottom edge is written first and the top second.
                case PivotBuiltInStyles.PivotStyleMedium1:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium2:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    // Medium2's edge colour (220, 230, 241) is the triple Light16 used as fill.
                    // Medium3, Medium4, Medium5 and Medium7 likewise match the fills of Light17,
                    // Light18, Light19 and Light21.
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium3:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium4:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium5:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium6 uses (218, 238, 243), which matches Light20's bottom edge rather than
                // Light20's fill.
                case PivotBuiltInStyles.PivotStyleMedium6:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium7:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium8 to Medium14 drop borders and set only a solid fill plus Calibri 11. Each
                // fill equals the edge colour of the Medium style seven places earlier: Medium8
                // takes Medium1's (217, 217, 217), Medium9 takes Medium2's (220, 230, 241), and so
                // on to Medium14.
                case PivotBuiltInStyles.PivotStyleMedium8:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium9:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    // From Medium9 through Medium28, PatternColor is written before Color in every
                    // case except Medium26; Medium8 above writes Color first.
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium10:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium11:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium12:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium13:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium14:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    break;
                // Medium15 to Medium21 reuse the Medium8 to Medium14 fills and add thin top and
                // bottom edges in black, RGB (0, 0, 0). They are the only cases in the method with
                // black borders.
                case PivotBuiltInStyles.PivotStyleMedium15:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium16:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium17:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium18:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium19:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium20:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleMedium21:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)0, (int)0, (int)0);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium22 to Medium28 set a fill only, with lower channel values than the Medium8
                // to Medium14 tints; Medium22 uses (191, 191, 191) where Medium8 uses (217, 217,
                // 217).
                case PivotBuiltInStyles.PivotStyleMedium22:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)191, (int)191, (int)191);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)191, (int)191, (int)191);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium23:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)184, (int)204, (int)228);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)184, (int)204, (int)228);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium24:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)230, (int)184, (int)183);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)230, (int)184, (int)183);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium25:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)215, (int)228, (int)188);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)215, (int)228, (int)188);
                    break;
                // Medium26 assigns Color before PatternColor, unlike the Medium cases around it;
                // both get (204, 192, 218).
                case PivotBuiltInStyles.PivotStyleMedium26:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)204, (int)192, (int)218);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)204, (int)192, (int)218);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium27:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)183, (int)222, (int)232);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)183, (int)222, (int)232);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium28:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)252, (int)213, (int)180);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)252, (int)213, (int)180);
                    break;
                // Dark1 to Dark7 set a fill only, with darker triples; Dark1 fills with (128, 128,
                // 128). None of them sets a text colour, so the label text keeps the new font's
                // colour over these fills.
                case PivotBuiltInStyles.PivotStyleDark1:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    break;
                case PivotBuiltInStyles.PivotStyleDark2:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)36, (int)64, (int)98);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)36, (int)64, (int)98);
                    break;
                case PivotBuiltInStyles.PivotStyleDark3:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)99, (int)37, (int)35);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)99, (int)37, (int)35);
                    break;
                case PivotBuiltInStyles.PivotStyleDark4:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)79, (int)98, (int)40);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)79, (int)98, (int)40);
                    break;
                case PivotBuiltInStyles.PivotStyleDark5:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)64, (int)49, (int)81);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)64, (int)49, (int)81);
                    break;
                case PivotBuiltInStyles.PivotStyleDark6:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)33, (int)89, (int)103);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)33, (int)89, (int)103);
                    break;
                case PivotBuiltInStyles.PivotStyleDark7:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)151, (int)71, (int)6);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)151, (int)71, (int)6);
                    break;
                // Dark8 to Dark14 take the same seven fills as Medium8 to Medium14 and add thin
                // top and bottom edges in (128, 128, 128), whereas Medium15 to Medium21 put black
                // edges over those same fills.
                case PivotBuiltInStyles.PivotStyleDark8:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)217, (int)217, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleDark9:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)220, (int)230, (int)241);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleDark10:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)242, (int)220, (int)219);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleDark11:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)235, (int)241, (int)222);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleDark12:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)228, (int)223, (int)236);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleDark13:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)218, (int)238, (int)243);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                case PivotBuiltInStyles.PivotStyleDark14:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)253, (int)233, (int)217);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark15 to Dark21 pair a strong fill with white text, RGB (255, 255, 255); they
                // are the only cases that set a white font colour. Dark15 fills with (140, 140,
                // 140).
                case PivotBuiltInStyles.PivotStyleDark15:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)140, (int)140, (int)140);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)140, (int)140, (int)140);
                    // The text colour goes through xfImpl.Font like the name and size, and in this
                    // run it is written after the fill.
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                // Dark16 to Dark21 fill with exactly the edge colours of Light2 to Light7;
                // Dark16's (79, 129, 189) is Light2's edge.
                case PivotBuiltInStyles.PivotStyleDark16:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)79, (int)129, (int)189);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)79, (int)129, (int)189);
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                case PivotBuiltInStyles.PivotStyleDark17:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)192, (int)80, (int)77);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)192, (int)80, (int)77);
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                case PivotBuiltInStyles.PivotStyleDark18:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)155, (int)187, (int)89);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)155, (int)187, (int)89);
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                case PivotBuiltInStyles.PivotStyleDark19:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)128, (int)100, (int)162);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)128, (int)100, (int)162);
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                case PivotBuiltInStyles.PivotStyleDark20:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)75, (int)172, (int)198);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)75, (int)172, (int)198);
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                case PivotBuiltInStyles.PivotStyleDark21:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)247, (int)150, (int)70);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)247, (int)150, (int)70);
                    xfImpl.Font.RGBColor = System.Drawing.Color.FromArgb((int)255, (int)255, (int)255);
                    break;
                // Dark22 to Dark28 set a fill only, with no text colour. Dark22's (128, 128, 128)
                // equals Dark1's fill and Light1's edge colour.
                case PivotBuiltInStyles.PivotStyleDark22:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)128, (int)128, (int)128);
                    break;
                // Dark23 to Dark28 fill with the six text colours of Light9 to Light14, in the
                // same order; Dark23 uses (54, 96, 146), Light9's text colour.
                case PivotBuiltInStyles.PivotStyleDark23:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)54, (int)96, (int)146);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)54, (int)96, (int)146);
                    break;
                case PivotBuiltInStyles.PivotStyleDark24:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)150, (int)54, (int)52);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)150, (int)54, (int)52);
                    break;
                case PivotBuiltInStyles.PivotStyleDark25:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)118, (int)147, (int)60);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)118, (int)147, (int)60);
                    break;
                case PivotBuiltInStyles.PivotStyleDark26:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)96, (int)73, (int)122);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)96, (int)73, (int)122);
                    break;
                case PivotBuiltInStyles.PivotStyleDark27:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)49, (int)134, (int)155);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)49, (int)134, (int)155);
                    break;
                // Dark28 is the last case, filling with (226, 107, 10), the triple Light14 and
                // Light28 use for text.
                case PivotBuiltInStyles.PivotStyleDark28:
                    xfImpl.Font.FontName = "Calibri";
                    xfImpl.Font.Size = 11;
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)226, (int)107, (int)10);
                    xfImpl.PatternColor = System.Drawing.Color.FromArgb((int)226, (int)107, (int)10);
                    xfImpl.Color = System.Drawing.Color.FromArgb((int)226, (int)107, (int)10);
                    break;
            }

            // The format is returned unregistered: this method adds the font to InnerFonts but
            // places the format itself in no collection, so storing it or applying it to cells is
            // left to the caller. A style that matches no case reaches this line with only
            // FontIndex set.
            return xfImpl;
        }
    }
}
