/*
 * Builds a cell format for a pivot table's page filter value cells from a built-in pivot style
 * choice. GetPageFilterValue first gives a new ExtendedFormatImpl its own entry in the owning
 * workbook's font collection, then a switch over the style value fills in font name, size and
 * colour, top and bottom borders, and the PatternColor and Color pair. Every listed style sets
 * Calibri 11. A null or unlisted style keeps only the font link. The method reads only the wkSheet
 * field shared with the rest of the partial class and returns the format to its caller without
 * storing it.
 */
using System;
using System.Drawing;

namespace Syncfusion.XlsIO.Implementation.PivotTables
{
    public partial class PivotTableStyleRenderer
    {
        #region Methods

        /// <summary>
        /// Returns a format for the selected style, or a format with only its font index set when
        /// buildInStyles is null or matches no case. Each call creates a new format and adds a font
        /// to the workbook's collection, so repeated calls for the same style do not share one
        /// format object. The cases form groups of seven that differ only in colours, and several
        /// groups repeat earlier groups' colour values exactly; those repeats are noted at each
        /// group's first case so a change to one colour can be carried to its twins.
        /// </summary>
        internal ExtendedFormatImpl GetPageFilterValue(PivotBuiltInStyles? buildInStyles)
        {
            // The format is created against the worksheet's application and workbook, so its font
            // and border objects resolve within that workbook; it is not added to any workbook
            // format list here.
            ExtendedFormatImpl format = new ExtendedFormatImpl(wkSheet.Application, wkSheet.Workbook);
            // The as cast gives null when the workbook is not a WorkbookImpl, and the CreateFont
            // call on the next line then throws, so this method requires wkSheet.Workbook to be a
            // WorkbookImpl.
            WorkbookImpl book = wkSheet.Workbook as WorkbookImpl;
            // A font object is made from the workbook first because the format's font has to be
            // linked by index before any case writes to format.Font.
            FontImpl fontImpl = (FontImpl)book.CreateFont(null, false);
            // The reference is replaced by what InnerFonts.Add returns, and that returned font is
            // the one whose index is read next; the index must come from the collection's font,
            // not from the object created on the line above.
            fontImpl = (FontImpl)book.InnerFonts.Add(fontImpl);
            // Linking by index is what ties format.Font to a workbook font. This must happen
            // before the switch, because every case below writes to format.Font and relies on this
            // link already being in place.
            format.FontIndex = fontImpl.Font.Index;

            // The switch tests a nullable enum; a null value matches no case label and there is no
            // default branch, so both null and any value not listed here skip all styling and
            // return the format with only the font link set.
            switch (buildInStyles)
            {
                // Light1 to Light7 each set thin top and bottom borders sharing one colour per
                // style and leave the fill and font colour alone. Light1 uses grey 128,128,128 on
                // both edges; for example, selecting Light1 yields Calibri 11 text between two
                // grey thin lines and no fill.
                case PivotBuiltInStyles.PivotStyleLight1:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light2's border colour 79,129,189 recurs as the fill colour of Dark16 and
                // Dark23, so editing this value alone makes the Light and Dark versions of the
                // same accent disagree.
                case PivotBuiltInStyles.PivotStyleLight2:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(79, 129, 189);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(79, 129, 189);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light3 uses 192,80,77 on both edges; the same triple is the fill in Dark17 and
                // Dark24.
                case PivotBuiltInStyles.PivotStyleLight3:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(192, 80, 77);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(192, 80, 77);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light4 uses 155,187,89 on both edges; the same triple is the fill in Dark18 and
                // Dark25.
                case PivotBuiltInStyles.PivotStyleLight4:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(155, 187, 89);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(155, 187, 89);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light5 uses 128,100,162 on both edges; the same triple is the fill in Dark19 and
                // Dark26.
                case PivotBuiltInStyles.PivotStyleLight5:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 100, 162);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 100, 162);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light6 uses 75,172,198 on both edges; the same triple is the fill in Dark20 and
                // Dark27.
                case PivotBuiltInStyles.PivotStyleLight6:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(75, 172, 198);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(75, 172, 198);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light7 uses 247,150,70 on both edges; the same triple is the fill in Dark21 and
                // Dark28.
                case PivotBuiltInStyles.PivotStyleLight7:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(247, 150, 70);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(247, 150, 70);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Light8 sets only the font name and size, so the result has no borders, no fill
                // colour and no font colour from this method; Light22 below is written the same
                // way.
                case PivotBuiltInStyles.PivotStyleLight8:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    break;
                // Light9 to Light14 change only the font colour, with no borders or fill. Light9
                // sets 54,96,146 as the text colour; the group Light23 to Light28 repeats these
                // six text colours in the same order.
                case PivotBuiltInStyles.PivotStyleLight9:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(54, 96, 146);
                    break;
                // Light10 text colour 150,54,52; Light24 uses the same value.
                case PivotBuiltInStyles.PivotStyleLight10:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(150, 54, 52);
                    break;
                // Light11 text colour 118,147,60; Light25 uses the same value.
                case PivotBuiltInStyles.PivotStyleLight11:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(118, 147, 60);
                    break;
                // Light12 text colour 96,73,122; Light26 uses the same value.
                case PivotBuiltInStyles.PivotStyleLight12:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(96, 73, 122);
                    break;
                // Light13 text colour 49,134,155; Light27 uses the same value.
                case PivotBuiltInStyles.PivotStyleLight13:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(49, 134, 155);
                    break;
                // Light14 text colour 226,107,10; Light28 uses the same value.
                case PivotBuiltInStyles.PivotStyleLight14:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(226, 107, 10);
                    break;
                // Light15 to Light21 set a thin bottom border only, with no top edge, and assign
                // one light colour to both PatternColor and Color. For Light15 the bottom line is
                // 166,166,166 and both fill properties get 217,217,217. These seven fill values
                // reappear as the fills of Medium8 to Medium14, Medium15 to Medium21, Medium22 to
                // Medium28 and Dark8 to Dark14, and as the border colours of Medium1 to Medium7.
                case PivotBuiltInStyles.PivotStyleLight15:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(166, 166, 166);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(217, 217, 217);
                    format.Color = Color.FromArgb(217, 217, 217);
                    break;
                // Light16 pairs a 149,179,215 bottom line with 220,230,241 in both fill
                // properties; the bottom line is darker than the fill so it stays visible against
                // it.
                case PivotBuiltInStyles.PivotStyleLight16:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(149, 179, 215);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(220, 230, 241);
                    format.Color = Color.FromArgb(220, 230, 241);
                    break;
                case PivotBuiltInStyles.PivotStyleLight17:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(218, 150, 148);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(242, 220, 219);
                    format.Color = Color.FromArgb(242, 220, 219);
                    break;
                case PivotBuiltInStyles.PivotStyleLight18:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(196, 215, 155);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(235, 241, 222);
                    format.Color = Color.FromArgb(235, 241, 222);
                    break;
                case PivotBuiltInStyles.PivotStyleLight19:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(177, 160, 199);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(228, 223, 236);
                    format.Color = Color.FromArgb(228, 223, 236);
                    break;
                case PivotBuiltInStyles.PivotStyleLight20:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(146, 205, 220);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(218, 238, 243);
                    format.Color = Color.FromArgb(218, 238, 243);
                    break;
                case PivotBuiltInStyles.PivotStyleLight21:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(250, 191, 143);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.PatternColor = Color.FromArgb(253, 233, 217);
                    format.Color = Color.FromArgb(253, 233, 217);
                    break;
                // Light22 repeats Light8 exactly: font name and size only.
                case PivotBuiltInStyles.PivotStyleLight22:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    break;
                // Light23 to Light28 are line for line the same as Light9 to Light14, setting only
                // the text colour; Light23 matches Light9 with 54,96,146.
                case PivotBuiltInStyles.PivotStyleLight23:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(54, 96, 146);
                    break;
                case PivotBuiltInStyles.PivotStyleLight24:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(150, 54, 52);
                    break;
                case PivotBuiltInStyles.PivotStyleLight25:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(118, 147, 60);
                    break;
                case PivotBuiltInStyles.PivotStyleLight26:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(96, 73, 122);
                    break;
                case PivotBuiltInStyles.PivotStyleLight27:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(49, 134, 155);
                    break;
                case PivotBuiltInStyles.PivotStyleLight28:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(226, 107, 10);
                    break;
                // Medium1 to Medium7 set thin top and bottom borders, writing the bottom edge
                // first, and set no fill. Each border colour is the fill colour from the Light15
                // to Light21 group in the same position; Medium1 uses 217,217,217 on both edges,
                // matching Light15's fill.
                case PivotBuiltInStyles.PivotStyleMedium1:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(217, 217, 217);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(217, 217, 217);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium2 edges use 220,230,241, the fill value from Light16.
                case PivotBuiltInStyles.PivotStyleMedium2:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(220, 230, 241);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(220, 230, 241);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium3 edges use 242,220,219, the fill value from Light17.
                case PivotBuiltInStyles.PivotStyleMedium3:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(242, 220, 219);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(242, 220, 219);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium4 edges use 235,241,222, the fill value from Light18.
                case PivotBuiltInStyles.PivotStyleMedium4:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(235, 241, 222);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(235, 241, 222);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium5 edges use 228,223,236, the fill value from Light19.
                case PivotBuiltInStyles.PivotStyleMedium5:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(228, 223, 236);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(228, 223, 236);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium6 edges use 218,238,243, the fill value from Light20.
                case PivotBuiltInStyles.PivotStyleMedium6:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(218, 238, 243);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(218, 238, 243);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium7 edges use 253,233,217, the fill value from Light21.
                case PivotBuiltInStyles.PivotStyleMedium7:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(253, 233, 217);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(253, 233, 217);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium8 to Medium14 set fill only, with both PatternColor and Color receiving
                // the same value, and no borders or text colour. Medium8 uses 217,217,217; the
                // seven values follow the Light15 to Light21 fills in order, and Medium22 to
                // Medium28 repeat this group unchanged.
                case PivotBuiltInStyles.PivotStyleMedium8:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(217, 217, 217);
                    format.Color = Color.FromArgb(217, 217, 217);
                    break;
                // Medium9 fill 220,230,241 in both properties.
                case PivotBuiltInStyles.PivotStyleMedium9:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(220, 230, 241);
                    format.Color = Color.FromArgb(220, 230, 241);
                    break;
                // Medium10 fill 242,220,219 in both properties.
                case PivotBuiltInStyles.PivotStyleMedium10:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(242, 220, 219);
                    format.Color = Color.FromArgb(242, 220, 219);
                    break;
                // Medium11 fill 235,241,222 in both properties.
                case PivotBuiltInStyles.PivotStyleMedium11:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(235, 241, 222);
                    format.Color = Color.FromArgb(235, 241, 222);
                    break;
                // Medium12 fill 228,223,236 in both properties.
                case PivotBuiltInStyles.PivotStyleMedium12:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(228, 223, 236);
                    format.Color = Color.FromArgb(228, 223, 236);
                    break;
                // Medium13 fill 218,238,243 in both properties.
                case PivotBuiltInStyles.PivotStyleMedium13:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(218, 238, 243);
                    format.Color = Color.FromArgb(218, 238, 243);
                    break;
                // Medium14 fill 253,233,217 in both properties.
                case PivotBuiltInStyles.PivotStyleMedium14:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(253, 233, 217);
                    format.Color = Color.FromArgb(253, 233, 217);
                    break;
                // Medium15 to Medium21 take the Medium8 to Medium14 fill in the same position and
                // add thin top and bottom borders in black 0,0,0. Medium15, for example, gives
                // 217,217,217 in both fill properties with black lines above and below.
                case PivotBuiltInStyles.PivotStyleMedium15:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(217, 217, 217);
                    format.Color = Color.FromArgb(217, 217, 217);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium16 fill 220,230,241 with black thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleMedium16:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(220, 230, 241);
                    format.Color = Color.FromArgb(220, 230, 241);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium17 fill 242,220,219 with black thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleMedium17:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(242, 220, 219);
                    format.Color = Color.FromArgb(242, 220, 219);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium18 fill 235,241,222 with black thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleMedium18:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(235, 241, 222);
                    format.Color = Color.FromArgb(235, 241, 222);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium19 fill 228,223,236 with black thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleMedium19:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(228, 223, 236);
                    format.Color = Color.FromArgb(228, 223, 236);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium20 fill 218,238,243 with black thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleMedium20:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(218, 238, 243);
                    format.Color = Color.FromArgb(218, 238, 243);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium21 fill 253,233,217 with black thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleMedium21:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(253, 233, 217);
                    format.Color = Color.FromArgb(253, 233, 217);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(0, 0, 0);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Medium22 to Medium28 are identical to Medium8 to Medium14 in the same position,
                // setting fill only; Medium22 uses 217,217,217 like Medium8.
                case PivotBuiltInStyles.PivotStyleMedium22:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(217, 217, 217);
                    format.Color = Color.FromArgb(217, 217, 217);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium23:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(220, 230, 241);
                    format.Color = Color.FromArgb(220, 230, 241);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium24:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(242, 220, 219);
                    format.Color = Color.FromArgb(242, 220, 219);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium25:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(235, 241, 222);
                    format.Color = Color.FromArgb(235, 241, 222);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium26:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(228, 223, 236);
                    format.Color = Color.FromArgb(228, 223, 236);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium27:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(218, 238, 243);
                    format.Color = Color.FromArgb(218, 238, 243);
                    break;
                case PivotBuiltInStyles.PivotStyleMedium28:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(253, 233, 217);
                    format.Color = Color.FromArgb(253, 233, 217);
                    break;
                // Dark1 to Dark7 set a darker fill in both properties, with no borders and no text
                // colour, so the default font colour of the linked font stays in effect. Dark1
                // uses 128,128,128.
                case PivotBuiltInStyles.PivotStyleDark1:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(128, 128, 128);
                    format.Color = Color.FromArgb(128, 128, 128);
                    break;
                // Dark2 fill 36,64,98 in both properties.
                case PivotBuiltInStyles.PivotStyleDark2:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(36, 64, 98);
                    format.Color = Color.FromArgb(36, 64, 98);
                    break;
                // Dark3 fill 99,37,35 in both properties.
                case PivotBuiltInStyles.PivotStyleDark3:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(99, 37, 35);
                    format.Color = Color.FromArgb(99, 37, 35);
                    break;
                // Dark4 fill 79,98,40 in both properties.
                case PivotBuiltInStyles.PivotStyleDark4:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(79, 98, 40);
                    format.Color = Color.FromArgb(79, 98, 40);
                    break;
                // Dark5 fill 64,49,81 in both properties.
                case PivotBuiltInStyles.PivotStyleDark5:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(64, 49, 81);
                    format.Color = Color.FromArgb(64, 49, 81);
                    break;
                // Dark6 fill 33,89,103 in both properties.
                case PivotBuiltInStyles.PivotStyleDark6:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(33, 89, 103);
                    format.Color = Color.FromArgb(33, 89, 103);
                    break;
                // Dark7 fill 151,71,6 in both properties.
                case PivotBuiltInStyles.PivotStyleDark7:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(151, 71, 6);
                    format.Color = Color.FromArgb(151, 71, 6);
                    break;
                // Dark8 to Dark14 use the light fills from Medium8 to Medium14 in the same
                // position and add thin top and bottom borders in grey 128,128,128, differing from
                // Medium15 to Medium21 only in that border colour. Dark8 gives fill 217,217,217
                // with grey edges.
                case PivotBuiltInStyles.PivotStyleDark8:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(217, 217, 217);
                    format.Color = Color.FromArgb(217, 217, 217);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark9 fill 220,230,241 with grey 128,128,128 thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleDark9:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(220, 230, 241);
                    format.Color = Color.FromArgb(220, 230, 241);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark10 fill 242,220,219 with grey thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleDark10:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(242, 220, 219);
                    format.Color = Color.FromArgb(242, 220, 219);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark11 fill 235,241,222 with grey thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleDark11:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(235, 241, 222);
                    format.Color = Color.FromArgb(235, 241, 222);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark12 fill 228,223,236 with grey thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleDark12:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(228, 223, 236);
                    format.Color = Color.FromArgb(228, 223, 236);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark13 fill 218,238,243 with grey thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleDark13:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(218, 238, 243);
                    format.Color = Color.FromArgb(218, 238, 243);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark14 fill 253,233,217 with grey thin top and bottom edges.
                case PivotBuiltInStyles.PivotStyleDark14:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(253, 233, 217);
                    format.Color = Color.FromArgb(253, 233, 217);
                    format.Borders[ExcelBordersIndex.EdgeBottom].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
                    format.Borders[ExcelBordersIndex.EdgeTop].ColorRGB = Color.FromArgb(128, 128, 128);
                    format.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
                    break;
                // Dark15 to Dark21 are the only cases that set white 255,255,255 text, placed on a
                // mid-tone fill written to both properties. Dark15 uses 140,140,140; Dark16 to
                // Dark21 use the Light2 to Light7 border colours in order.
                case PivotBuiltInStyles.PivotStyleDark15:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(140, 140, 140);
                    format.Color = Color.FromArgb(140, 140, 140);
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark16 fill 79,129,189 in both properties with white text.
                case PivotBuiltInStyles.PivotStyleDark16:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(79, 129, 189);
                    format.Color = Color.FromArgb(79, 129, 189);
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark17 fill 192,80,77 in both properties with white text.
                case PivotBuiltInStyles.PivotStyleDark17:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(192, 80, 77);
                    format.Color = Color.FromArgb(192, 80, 77);
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark18 fill 155,187,89 in both properties with white text.
                case PivotBuiltInStyles.PivotStyleDark18:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(155, 187, 89);
                    format.Color = Color.FromArgb(155, 187, 89);
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark19 fill 128,100,162 in both properties with white text.
                case PivotBuiltInStyles.PivotStyleDark19:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(128, 100, 162);
                    format.Color = Color.FromArgb(128, 100, 162);
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark20 writes the fill before the font name and size, unlike the other cases in
                // its group, but the properties it sets and their values follow the same pattern:
                // fill 75,172,198 and white text.
                case PivotBuiltInStyles.PivotStyleDark20:
                    format.PatternColor = Color.FromArgb(75, 172, 198);
                    format.Color = Color.FromArgb(75, 172, 198);
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark21 fill 247,150,70 in both properties with white text.
                case PivotBuiltInStyles.PivotStyleDark21:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(247, 150, 70);
                    format.Color = Color.FromArgb(247, 150, 70);
                    format.Font.RGBColor = Color.FromArgb(255, 255, 255);
                    break;
                // Dark22 to Dark28 set fill only, without the white text of the previous group.
                // Dark22 uses 128,128,128, the same as Dark1; Dark23 to Dark28 reuse the Dark16 to
                // Dark21 fills in order.
                case PivotBuiltInStyles.PivotStyleDark22:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(128, 128, 128);
                    format.Color = Color.FromArgb(128, 128, 128);
                    break;
                // Dark23 fill 79,129,189 in both properties, as in Dark16 but with no text colour.
                case PivotBuiltInStyles.PivotStyleDark23:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(79, 129, 189);
                    format.Color = Color.FromArgb(79, 129, 189);
                    break;
                // Dark24 assigns Color before PatternColor, the reverse of most cases; both still
                // receive 192,80,77.
                case PivotBuiltInStyles.PivotStyleDark24:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Color = Color.FromArgb(192, 80, 77);
                    format.PatternColor = Color.FromArgb(192, 80, 77);
                    break;
                // Dark25 also assigns Color first; both properties receive 155,187,89.
                case PivotBuiltInStyles.PivotStyleDark25:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.Color = Color.FromArgb(155, 187, 89);
                    format.PatternColor = Color.FromArgb(155, 187, 89);
                    break;
                // Dark26 fill 128,100,162 in both properties.
                case PivotBuiltInStyles.PivotStyleDark26:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(128, 100, 162);
                    format.Color = Color.FromArgb(128, 100, 162);
                    break;
                // Dark27 fill 75,172,198 in both properties.
                case PivotBuiltInStyles.PivotStyleDark27:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(75, 172, 198);
                    format.Color = Color.FromArgb(75, 172, 198);
                    break;
                // Dark28 fill 247,150,70 in both properties.
                case PivotBuiltInStyles.PivotStyleDark28:
                    format.Font.FontName = "Calibri";
                    format.Font.Size = 11;
                    format.PatternColor = Color.FromArgb(247, 150, 70);
                    format.Color = Color.FromArgb(247, 150, 70);
                    break;
            }
            // The same object is returned whether or not a case matched, so callers cannot tell an
            // unlisted style from Light8 or Light22 by the result alone; both leave only the font
            // link set, and the listed cases also set Calibri 11.
            return format;
        }

        #endregion
    }
}
