/*
 * Builds GraphicsPath outlines for callout autoshapes inside the rectangle m_rectBounds, and
 * evaluates the shape-guide formulas those outlines need. Each path method first calls
 * ParseShapeFormula, which reads the formula strings from GetShapeFormula and splits each one into
 * an operator and its operands. GetOperandValues resolves each operand as a number, a preset name,
 * an adjustment value or an earlier result, and GetResultValue combines them. The named results
 * are offsets added to the rectangle's left and top edges to place tails, leader lines and accent
 * bars. Adjustment values come from m_shapeGuide when it holds entries, and from
 * GetDefaultPathAdjValues otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syncfusion.DocIO.DLS;

namespace Syncfusion.DocIO.Rendering
{
    /// <summary>
    /// The file contains complete path info for AutoShape's (Same as MS office 2010)
    /// </summary>
    internal partial class ShapePath
    {
        /// <summary>
        /// Retrieve the complete graphics path for rectangular callout shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetRectangularCalloutPath()
        {
            // Every key read below must be produced by this shape's formula set, or the dictionary
            // indexer throws KeyNotFoundException. Values are offsets from the rectangle's
            // top-left corner, not absolute coordinates.
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.RectangularCallout);
            GraphicsPath gphPath = new GraphicsPath();
            // Sixteen points run clockwise from the top-left corner. Each side holds a pair of
            // edge points with a tail tip between them: top uses x1/xt/x2, right uses y1/yr/y2,
            // bottom uses x2/xb/x1, and left uses y2/yl/y1. So all four possible tail notches are
            // always present in the outline.
            PointF[] points = new PointF[16];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.X + adjValues["xt"], m_rectBounds.Y + adjValues["yt"]);
            points[3] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y);
            points[4] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[5] = new PointF(m_rectBounds.Right, m_rectBounds.Y + adjValues["y1"]);
            points[6] = new PointF(m_rectBounds.X + adjValues["xr"], m_rectBounds.Y + adjValues["yr"]);
            points[7] = new PointF(m_rectBounds.Right, m_rectBounds.Y + adjValues["y2"]);
            points[8] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[9] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Bottom);
            points[10] = new PointF(m_rectBounds.X + adjValues["xb"], m_rectBounds.Y + adjValues["yb"]);
            points[11] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Bottom);
            points[12] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            points[13] = new PointF(m_rectBounds.X, m_rectBounds.Y + adjValues["y2"]);
            points[14] = new PointF(m_rectBounds.X + adjValues["xl"], m_rectBounds.Y + adjValues["yl"]);
            points[15] = new PointF(m_rectBounds.X, m_rectBounds.Y + adjValues["y1"]);
            // AddLines joins consecutive points. CloseFigure then draws the last segment from
            // points[15] back to the top-left corner, which finishes the left edge.
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for rounded rectangular callout shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetRoundedRectangularCalloutPath()
        {
            // This uses the same side-by-side tail layout as the rectangular callout. Each square
            // corner is replaced by a quarter arc of radius u1, and the corner ends of each side
            // come from u1, u2 and v2.
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.RoundedRectangularCallout);
            GraphicsPath gphPath = new GraphicsPath();

            PointF[] points = new PointF[4];
            // u1 serves both as the corner radius and as the bottom-left x offset in the last
            // point group. A value that is zero or negative skips every arc, and GraphicsPath then
            // joins each point group straight to the end of the previous one.
            float roundValue = adjValues["u1"];
            if (roundValue > 0)
                gphPath.AddArc(m_rectBounds.X, m_rectBounds.Y, roundValue * 2, roundValue * 2, 180, 90);

            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.X + adjValues["xt"], m_rectBounds.Y + adjValues["yt"]);
            points[2] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y);
            points[3] = new PointF(m_rectBounds.X + adjValues["u2"], m_rectBounds.Y);
            // The top side runs from the arc end through x1, out to the tail tip (xt, yt), back to
            // x2, and on to u2, where the top-right corner begins.
            gphPath.AddLines(points);

            if (roundValue > 0)
                gphPath.AddArc(points[3].X - roundValue, points[3].Y, roundValue * 2, roundValue * 2, 270, 90);

            // A new array is allocated only after the arc above has read points[3]. Reassigning
            // earlier would shift the corner arc to the wrong place.
            points = new PointF[4];
            points[0] = new PointF(m_rectBounds.Right, m_rectBounds.Y + adjValues["y1"]);
            points[1] = new PointF(m_rectBounds.X + adjValues["xr"], m_rectBounds.Y + adjValues["yr"]);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Y + adjValues["y2"]);
            points[3] = new PointF(m_rectBounds.Right, m_rectBounds.Y + adjValues["v2"]);
            gphPath.AddLines(points);

            if (roundValue > 0)
                gphPath.AddArc(points[3].X - (roundValue * 2), points[3].Y - roundValue, roundValue * 2, roundValue * 2, 0, 90);

            points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Bottom);
            points[1] = new PointF(m_rectBounds.X + adjValues["xb"], m_rectBounds.Y + adjValues["yb"]);
            points[2] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X + adjValues["u1"], m_rectBounds.Bottom);
            gphPath.AddLines(points);

            if (roundValue > 0)
                gphPath.AddArc(points[3].X - roundValue, points[3].Y - (roundValue * 2), roundValue * 2, roundValue * 2, 90, 90);

            points = new PointF[3];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y + adjValues["y2"]);
            points[1] = new PointF(m_rectBounds.X + adjValues["xl"], m_rectBounds.Y + adjValues["yl"]);
            points[2] = new PointF(m_rectBounds.X, m_rectBounds.Y + adjValues["y1"]);
            // The left side ends at (X, y1). CloseFigure draws from there back to the start of the
            // first arc at (X, Y+u1), or to the top x1 point when there are no arcs.
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for Oval callout shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetOvalCalloutPath()
        {
            // The tail tip is (xPos, yPos). stAng1 and swAng are the start and sweep, in degrees,
            // of the ellipse arc that is left open where the tail meets it.
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.OvalCallout);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[1];
            points[0] = new PointF(m_rectBounds.X + adjValues["xPos"], m_rectBounds.Y + adjValues["yPos"]);
            float arcDegree = adjValues["stAng1"];
            float arcSweepAngle = adjValues["swAng"];
            // Because && binds tighter than ||, the start angle moves by 180 when it is under 180
            // and the tip is left of the horizontal centre, or when it is negative and the tip is
            // below the top edge. For example, stAng1 = 100 with the tip left of centre becomes
            // 280.
            if (arcDegree < 180 && points[0].X < m_rectBounds.X + (m_rectBounds.Width / 2) || arcDegree < 0 && points[0].Y > m_rectBounds.Y)
                arcDegree += 180;
            // A sweep under 180 gets 180 added, so for example 150 becomes 330.
            if (arcSweepAngle < 180)
                arcSweepAngle += 180;
            // When the width or height is zero or negative, no ellipse is added and the path holds
            // only the tail point.
            if (m_rectBounds.Width > 0 && m_rectBounds.Height > 0)
                gphPath.AddArc(m_rectBounds.X, m_rectBounds.Y, m_rectBounds.Width, m_rectBounds.Height, arcDegree, arcSweepAngle);
            // The single tip point is joined by a line from the arc's end, and CloseFigure draws
            // the second tail line from the tip back to the arc's start.
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for Cloud callout shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetCloudCalloutPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.CloudCallout);
            GraphicsPath gphPath = new GraphicsPath();

            // This is a point at 3900/43200 of the width and 14370/43200 of the height inside the
            // bounds, moved right by g27 and up by g30. Its X sets the left side of the fourth
            // lobe's box.
            PointF modifiedPoint = GetXYPosition(3900f, 14370f, 43200f);
            modifiedPoint.X = modifiedPoint.X + adjValues["g27"];
            modifiedPoint.Y = modifiedPoint.Y - adjValues["g30"];
            // Each size is a fixed fraction of the bounds, doubled so it becomes the full box of
            // an ellipse. For a 432 by 432 rectangle, currentSize is 432*6753/43200*2 = 135.06
            // wide and 432*9190/43200*2 = 183.8 high.
            SizeF currentSize = new SizeF((m_rectBounds.Width * 6753 / 43200) * 2, (m_rectBounds.Height * 9190 / 43200) * 2);
            SizeF firstSize = new SizeF((m_rectBounds.Width * 5333 / 43200) * 2, (m_rectBounds.Height * 7267 / 43200) * 2);
            SizeF secondSize = new SizeF((m_rectBounds.Width * 4365 / 43200) * 2, (m_rectBounds.Height * 5945 / 43200) * 2);
            SizeF thirdSize = new SizeF((m_rectBounds.Width * 4857 / 43200) * 2, (m_rectBounds.Height * 6595 / 43200) * 2);
            SizeF fourthSize = new SizeF((m_rectBounds.Width * 5333 / 43200) * 2, (m_rectBounds.Height * 7273 / 43200) * 2);
            SizeF fifthSize = new SizeF((m_rectBounds.Width * 6775 / 43200) * 2, (m_rectBounds.Height * 9220 / 43200) * 2);
            SizeF sixthSize = new SizeF((m_rectBounds.Width * 5785 / 43200) * 2, (m_rectBounds.Height * 7867 / 43200) * 2);
            SizeF seventhSize = new SizeF((m_rectBounds.Width * 6752 / 43200) * 2, (m_rectBounds.Height * 9215 / 43200) * 2);
            SizeF eighteenSize = new SizeF((m_rectBounds.Width * 7720 / 43200) * 2, (m_rectBounds.Height * 10543 / 43200) * 2);
            SizeF secondLastSize = new SizeF((m_rectBounds.Width * 4360 / 43200) * 2, (m_rectBounds.Height * 5918 / 43200) * 2);
            SizeF lastSize = new SizeF((m_rectBounds.Width * 4345 / 43200) * 2, (m_rectBounds.Height * 5945 / 43200) * 2);
            // The lobes are appended to one figure, in order from the left around the top, right
            // and bottom, and GraphicsPath joins each arc's end to the next arc's start with a
            // straight segment. Every guard skips a lobe whose size is zero or negative, which
            // happens whenever the bounds are.
            if (currentSize.Width > 0 && currentSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + ((4076f * m_rectBounds.Width) / 43200f), m_rectBounds.Y + ((3912 * m_rectBounds.Height) / 43200f), currentSize.Width, currentSize.Height, -190, 123);

            if (firstSize.Width > 0 && firstSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + ((13469f * m_rectBounds.Width) / 43200f), m_rectBounds.Y + ((1304 * m_rectBounds.Height) / 43200f), firstSize.Width, firstSize.Height, -144, 89);

            // The left side of this lobe's box is the horizontal centre plus 531/43200 of the
            // width.
            if (secondSize.Width > 0 && secondSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + m_rectBounds.Width / 2 + ((531f * m_rectBounds.Width) / 43200f), m_rectBounds.Y + 1, secondSize.Width, secondSize.Height, -145, 99);

            // Unlike the other lobes, this one takes its left side from modifiedPoint.X rather
            // than from m_rectBounds.X, so g27 shifts only this lobe.
            if (thirdSize.Width > 0 && thirdSize.Height > 0)
                gphPath.AddArc(modifiedPoint.X + m_rectBounds.Width / 2 + ((3013f * m_rectBounds.Width) / 43200f), m_rectBounds.Y + 1, thirdSize.Width, thirdSize.Height, -130, 117);

            // This box is placed in from the right edge by its own width plus 708/43200 of the
            // width. Its top is set from half of thirdSize's height.
            if (fourthSize.Width > 0 && fourthSize.Height > 0)
                gphPath.AddArc(m_rectBounds.Right - fourthSize.Width - ((708f * m_rectBounds.Width) / 43200)
                     , m_rectBounds.Y + thirdSize.Height / 2 - ((1127f * m_rectBounds.Height) / 43200)
                     , fourthSize.Width, fourthSize.Height, -78, 109);

            if (fifthSize.Width > 0 && fifthSize.Height > 0)
                gphPath.AddArc(m_rectBounds.Right - fifthSize.Width + ((354f * m_rectBounds.Width) / 43200)
                    , m_rectBounds.Y + m_rectBounds.Height / 2 - ((9129 * m_rectBounds.Height) / 43200)
                    , fifthSize.Width, fifthSize.Height, -46, 130);

            if (sixthSize.Width > 0 && sixthSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + m_rectBounds.Width / 2 + ((4608 * m_rectBounds.Width) / 43200)
                    , m_rectBounds.Y + m_rectBounds.Height / 2 + ((869f * m_rectBounds.Height) / 43200)
                    , sixthSize.Width, sixthSize.Height, 0, 114);

            // The x value centres this box horizontally and then moves it right by 886/43200 of
            // the width. The y value puts the box's bottom on the rectangle's bottom edge.
            if (seventhSize.Width > 0 && seventhSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + m_rectBounds.Width / 2 - seventhSize.Width / 2 + ((886 * m_rectBounds.Width) / 43200)
                    , m_rectBounds.Bottom - seventhSize.Height
                    , seventhSize.Width, seventhSize.Height, 22, 115);

            // The bottom of this lobe's box sits 2173/43200 of the height above the rectangle's
            // bottom edge.
            if (eighteenSize.Width > 0 && eighteenSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + ((4962 * m_rectBounds.Width) / 43200)
                    , m_rectBounds.Bottom - eighteenSize.Height - ((2173 * m_rectBounds.Height) / 43200)
                    , eighteenSize.Width, eighteenSize.Height, 66, 75);

            if (secondLastSize.Width > 0 && secondLastSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + ((1063f * m_rectBounds.Width) / 43200f)
                    , m_rectBounds.Y + m_rectBounds.Height / 2 + ((2608f * m_rectBounds.Height) / 43200f)
                    , secondLastSize.Width, secondLastSize.Height, -274, 146);

            // The last lobe's box is vertically centred, then raised by 1304/43200 of the height,
            // on the left edge.
            if (lastSize.Width > 0 && lastSize.Height > 0)
                gphPath.AddArc(m_rectBounds.X + 1
                    , m_rectBounds.Y + m_rectBounds.Height / 2 - lastSize.Height / 2 - 1304 * m_rectBounds.Height / 43200
                    , lastSize.Width, lastSize.Height, -246, 152);

            // This closes the cloud outline, so the last lobe is joined back to the first.
            gphPath.CloseFigure();
            // This adds a separate open figure after the closed outline: a short arc the size of
            // the first lobe, whose box starts near the centre.
            if (m_rectBounds.Width > 0 && m_rectBounds.Height > 0)
                gphPath.AddArc(m_rectBounds.X + m_rectBounds.Width / 2 + ((2658f * m_rectBounds.Width) / 43200f), m_rectBounds.Y + m_rectBounds.Height / 2,
                            m_rectBounds.Width * 6753 / 43200 * 2, m_rectBounds.Height * 9190 / 43200 * 2, -58, 59);
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for Linecallout1 shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout1Path()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout1);
            GraphicsPath gphPath = new GraphicsPath();
            // marginValue is whichever of x1 and x2 is smaller, when that value is negative, and
            // zero otherwise. For x1 = -20 and x2 = 10 it is -20.
            float marginValue = adjValues["x1"] < adjValues["x2"] ? (adjValues["x1"] < 0 ? adjValues["x1"] : 0)
                                : (adjValues["x2"] < 0 ? adjValues["x2"] : 0);
            RectangleF displayRect = m_rectBounds;
            // The drawn rectangle moves right by the leader's overhang. With m_rectBounds.X = 100
            // and x1 = -20, displayRect.X becomes 120, and the leader end computed below lands at
            // 100, the original left edge.
            if (marginValue < 0)
                displayRect = new RectangleF(m_rectBounds.X - marginValue, m_rectBounds.Y, m_rectBounds.Width, m_rectBounds.Height);

            // The border rectangle is its own closed figure. The leader line after it starts a new
            // figure because the previous one was closed.
            PointF[] points = new PointF[4];
            points[0] = new PointF(displayRect.X, displayRect.Y);
            points[1] = new PointF(displayRect.Right, displayRect.Y);
            points[2] = new PointF(displayRect.Right, displayRect.Bottom);
            points[3] = new PointF(displayRect.X, displayRect.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            points = new PointF[2];
            // The leader offsets are added to displayRect rather than to m_rectBounds, so the line
            // moves together with the shifted rectangle.
            points[0] = new PointF(displayRect.X + adjValues["x1"], displayRect.Y + adjValues["y1"]);
            points[1] = new PointF(displayRect.X + adjValues["x2"], displayRect.Y + adjValues["y2"]);
            gphPath.AddLine(points[0], points[1]);
            gphPath.CloseFigure();

            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for Linecallout2 shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout2Path()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout2);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            // After the border, each leader segment gets its own open figure. The bend at
            // points[1] is therefore drawn as two separate strokes rather than one joined
            // polyline.
            gphPath.StartFigure();
            points = new PointF[3];
            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y + adjValues["y1"]);
            points[1] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y + adjValues["y2"]);
            points[2] = new PointF(m_rectBounds.X + adjValues["x3"], m_rectBounds.Y + adjValues["y3"]);
            gphPath.AddLine(points[0], points[1]);
            gphPath.StartFigure();
            gphPath.AddLine(points[1], points[2]);
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout3 shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout3Path()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout3);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            // The three leader segments share their end points: points[1] ends the first and
            // starts the second, and points[2] ends the second and starts the third. Each
            // StartFigure keeps a segment from being joined to the one before it.
            points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y + adjValues["y1"]);
            points[1] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y + adjValues["y2"]);
            gphPath.StartFigure();
            gphPath.AddLine(points[0], points[1]);
            points[2] = new PointF(m_rectBounds.X + adjValues["x3"], m_rectBounds.Y + adjValues["y3"]);
            gphPath.StartFigure();
            gphPath.AddLine(points[1], points[2]);
            points[3] = new PointF(m_rectBounds.X + adjValues["x4"], m_rectBounds.Y + adjValues["y4"]);
            gphPath.StartFigure();
            gphPath.AddLine(points[2], points[3]);
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for linecallout1accentbar shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout1AccentBarPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout1AccentBar);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            // The accent bar is a vertical line at x1 from the top edge to the bottom edge.
            // Because the rectangle was just closed, it opens a new figure automatically.
            points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Bottom);
            gphPath.AddLine(points[0], points[1]);
            // The leader starts on the accent bar at height y1 and runs to (x2, y2). StartFigure
            // keeps it from being joined to the bottom end of the bar.
            gphPath.StartFigure();
            points[2] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y + adjValues["y1"]);
            points[3] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y + adjValues["y2"]);
            gphPath.AddLine(points[2], points[3]);
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for linecallout2accentbar shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout2AccentBarPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout2AccentBar);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            // The array is filled in order: two bar ends, then the leader's start on the bar, then
            // its bend point and its end. Each AddLine reads only entries that have already been
            // set.
            points = new PointF[5];
            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Bottom);
            gphPath.AddLine(points[0], points[1]);
            gphPath.StartFigure();
            points[2] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y + adjValues["y1"]);
            points[3] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y + adjValues["y2"]);
            gphPath.AddLine(points[2], points[3]);
            gphPath.StartFigure();
            points[4] = new PointF(m_rectBounds.X + adjValues["x3"], m_rectBounds.Y + adjValues["y3"]);
            gphPath.AddLine(points[3], points[4]);
            // This closes the last open figure, the segment from points[3] to points[4].
            gphPath.CloseFigure();

            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for linecallout3accentbar shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout3AccentBarPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout3AccentBar);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            // This follows the same pattern as the two-segment accent-bar callout with one more
            // leader segment, (x3, y3) to (x4, y4). Each segment starts its own figure, and the
            // final CloseFigure applies only to the last one.
            points = new PointF[6];
            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Bottom);
            gphPath.AddLine(points[0], points[1]);
            gphPath.StartFigure();
            points[2] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y + adjValues["y1"]);
            points[3] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y + adjValues["y2"]);
            gphPath.AddLine(points[2], points[3]);
            gphPath.StartFigure();
            points[4] = new PointF(m_rectBounds.X + adjValues["x3"], m_rectBounds.Y + adjValues["y3"]);
            gphPath.AddLine(points[3], points[4]);
            gphPath.StartFigure();
            points[5] = new PointF(m_rectBounds.X + adjValues["x4"], m_rectBounds.Y + adjValues["y4"]);
            gphPath.AddLine(points[4], points[5]);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout1NoBorder shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout1NoBorderPath()
        {
            // This matches the LineCallout1 layout without the left-overhang shift. The rectangle
            // and the leader are both placed from m_rectBounds.
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout1NoBorder);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[4];
            points[0] = new PointF(m_rectBounds.X, m_rectBounds.Y);
            points[1] = new PointF(m_rectBounds.Right, m_rectBounds.Y);
            points[2] = new PointF(m_rectBounds.Right, m_rectBounds.Bottom);
            points[3] = new PointF(m_rectBounds.X, m_rectBounds.Bottom);
            gphPath.AddLines(points);
            gphPath.CloseFigure();

            points = new PointF[2];
            points[0] = new PointF(m_rectBounds.X + adjValues["x1"], m_rectBounds.Y + adjValues["y1"]);
            points[1] = new PointF(m_rectBounds.X + adjValues["x2"], m_rectBounds.Y + adjValues["y2"]);
            // There is no CloseFigure after the leader, so the leader stays an open two-point
            // figure.
            gphPath.AddLines(points);
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout2NoBorder shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout2NoBorderPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout2NoBorder);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[2];
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout3NoBorder shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout3NoBorderPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout3NoBorder);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[2];
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout1BorderAndAccentBar shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout1BorderAndAccentBarPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout1BorderAndAccentBar);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[2];
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout2BorderAndAccentBar shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout2BorderAndAccentBarPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout2BorderAndAccentBar);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[2];
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the complete graphics path for LineCallout3BorderAndAccentBar shape.
        /// </summary>
        /// <returns>The Graphics Path</returns>
        internal GraphicsPath GetLineCallout3BorderAndAccentBarPath()
        {
            Dictionary<string, float> adjValues = ParseShapeFormula(AutoShapeType.LineCallout3BorderAndAccentBar);
            GraphicsPath gphPath = new GraphicsPath();
            PointF[] points = new PointF[2];
            gphPath.AddLines(points);
            gphPath.CloseFigure();
            return gphPath;
        }

        /// <summary>
        /// Retrieve the actual value from 60000.
        /// Eg: 3300 / 60000.
        /// </summary>
        /// <param name="value">The Value</param>
        /// <returns>The Degree Value</returns>
        private float GetDegreeValue(float value)
        {
            // For example, 2700000 becomes 45.
            return (float)value / 60000;
        }

        /// <summary>
        /// Gets the X , Y point position for given ratioValue.
        /// </summary>
        /// <param name="xDifference">X Difference Value</param>
        /// <param name="yDifference">Y Difference Value</param>
        /// <param name="positionRatio">Ratio Value</param>
        /// <returns>The Point Value</returns>
        private PointF GetXYPosition(float xDifference, float yDifference, float positionRatio)
        {
            // The offset is the bounds size times xDifference/positionRatio. For X = 10, width
            // 432, xDifference 3900 and ratio 43200, xPos is 10 + 432*3900/43200 = 49.
            float xPos = m_rectBounds.X + ((m_rectBounds.Width * xDifference) / positionRatio);
            float yPos = m_rectBounds.Y + ((m_rectBounds.Height * yDifference) / positionRatio);
            return new PointF(xPos, yPos);
        }

        /// <summary>
        /// Retrieve adjustment values in shape path.
        /// </summary>
        /// <param name="shapeType">The Shape Type</param>
        /// <returns>The Path Adjust Guide Value</returns>
        private Dictionary<string, float> GetPathAdjustValue(AutoShapeType shapeType)
        {
            // The shape guide is evaluated with isAdjValue true. Its operands then resolve only
            // from numbers, preset names and earlier guide entries, and GetOperandValues does not
            // call back into this method, so there is no recursion.
            Dictionary<string, float> adjustValues = GetFormulaValues(AutoShapeType.Unknown, m_shapeGuide, true);
            // Copying the keys lets the loop assign through the indexer without enumerating the
            // dictionary it is changing.
            List<string> list = new List<string>(adjustValues.Keys);

            // Only for CircularArrow, every guide value except adj1 and adj5 is divided by 60000.
            // For any other shape type the values are returned unscaled.
            if (shapeType == AutoShapeType.CircularArrow)
            {
                foreach (string key in list)
                {
                    if (key != "adj1" && key != "adj5")
                        adjustValues[key] = adjustValues[key] / 60000;
                }
            }
            return adjustValues;
        }

        /// <summary>
        /// Parse shape formula and retrieve the actual values for graphics path.
        /// </summary>
        /// <param name="shapeType">The Shape Type</param>
        /// <returns>The Shape Formula </returns>
        internal Dictionary<string, float> ParseShapeFormula(AutoShapeType shapeType)
        {
            // Evaluating with isAdjValue false lets formula operands refer to adjustment names,
            // taken from m_shapeGuide or from the defaults.
            return GetFormulaValues(shapeType, GetShapeFormula(shapeType), false);
        }

        /// <summary>
        /// Retrieve adjusted true values.
        /// </summary>
        /// <param name="shapeType">The Shape Type</param>
        /// <param name="formulaColl">The Formula Collection</param>
        /// <param name="isAdjValue">Whether the Adj</param>
        /// <returns>The Formula Values</returns>
        private Dictionary<string, float> GetFormulaValues(AutoShapeType shapeType, Dictionary<string, string> formulaColl, bool isAdjValue)
        {
            //Create a Dictionary for Formula Name and value[float type]
            Dictionary<string, float> formulaValues = new Dictionary<string, float>();

            //iterate formula collection
            foreach (KeyValuePair<string, string> formula in formulaColl)
            {
                //Split the Formula Name and its Values
                string[] splitFormula = formula.Value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A formula string is a space-separated operator followed by operands. An entry
                // with fewer than two tokens is skipped and adds no key, so any later lookup of
                // that name finds nothing.
                if (splitFormula.Length > 1)
                {
                    // formulaValues is passed in so that operands can refer to results already
                    // stored. A name evaluated later is not yet present and resolves to zero. Keys
                    // come from a dictionary and are unique, so Add cannot meet a duplicate.
                    float[] operandValues = GetOperandValues(shapeType, ref formulaValues, splitFormula, isAdjValue);
                    //Get the Actual Value
                    float resultValue = GetResultValue(splitFormula[0], operandValues);
                    //Collect the ResultValue
                    formulaValues.Add(formula.Key, resultValue);
                }
            }
            // Only entries that were evaluated are present, in the order in which the formula
            // collection was enumerated.
            return formulaValues;
        }
        
        /// <summary>
        /// Retrieve the operand values
        /// </summary>
        /// <param name="shapeType">The Shape Type</param>
        /// <param name="formulaValues">The Formula Value</param>
        /// <param name="splitFormula">The Split Formula</param>
        /// <param name="isAdjValue">Whether the Adj</param>
        /// <returns>The Operand Value</returns>
        private float[] GetOperandValues(AutoShapeType shapeType, ref Dictionary<string, float> formulaValues,
                                             string[] splitFormula, bool isAdjValue)
        {
            //< The pre-defined value >
            string[] preOperands = new string[]
            {
                "3cd4",
                "3cd8",
                "5cd8",
                "7cd8",
                "b",
                "cd2",
                "cd4",
                "cd8",
                "h",
                "hc",
                "hd2",
                "hd3",
                "hd4",
                "hd5",
                "hd6",
                "hd8",
                "l",
                "ls",
                "r",
                "ss",
                "ssd2",
                "ssd4",
                "ssd6",
                "ssd8",
                "t",
                "vc",
                "w",
                "wd2",
                "wd3",
                "wd4",
                "wd5",
                "wd6",
                "wd8",
                "wd10"
            };

            //The ShapeGuide Contains Adjustment Values
            Dictionary<string, float> pathAdjValues = m_shapeGuide.Count > 0 && !isAdjValue ? GetPathAdjustValue(shapeType) : GetDefaultPathAdjValues(shapeType);
            // One slot is needed per token after the operator. The adjustment source chosen just
            // above is m_shapeGuide's values only when the guide has entries and adjustment values
            // are wanted; otherwise it is the shape type's defaults.
            float[] operandValues = new float[splitFormula.Length - 1];
            int index = 0;
            // Each token is resolved in this order: numeric literal, preset name, adjustment value
            // (only when isAdjValue is false), then earlier formula result. If none of them
            // matches, the slot keeps the zero that float.TryParse wrote when it failed.
            for (int i = 1; i < splitFormula.Length; i++)
            {
                //Try to Convert the value to float
                if (!float.TryParse(splitFormula[i], out operandValues[index]))
                {
                    //Check whether the value is predefined value[width,height] or [MSO's Pre-Defined value]
                    if (Array.IndexOf<string>(preOperands, splitFormula[i]) > -1)
                        operandValues[index] = this.GetPresetOperandValue(splitFormula[i]);
                    //If its path adjustment values retrieve and assign it.
                    else if (!isAdjValue && pathAdjValues.ContainsKey(splitFormula[i]))
                        operandValues[index] = pathAdjValues[splitFormula[i]];
                    //If its a formula value get the value and assign it.
                    else if (formulaValues.ContainsKey(splitFormula[i]))
                        operandValues[index] = formulaValues[splitFormula[i]];
                }
                // index always equals i - 1, so operand slots line up with the tokens after the
                // operator.
                index++;
            }
            return operandValues;
        }
    }
}
