/*
 * Helpers for a schema-designer axis box that keep a report's column elements consistent when a
 * field is dropped onto the box. Each validation method looks at this box's AxisType, finds report
 * column elements of one paired axis type, and removes the first of them. The same step also
 * removes the first entry of this box's SchemaInfos, so both lists shrink together. A separate
 * static check reports whether a calculated member's formatted expression carries a marker
 * character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Data;

namespace DashboardApplication.Modules.SchemaDesigner
{
    /// <summary>
    /// Interaction logic for AxisElementBox.xaml
    /// </summary>
    public partial class AxisElementBox
    {
        #region Private Methods

        //To check if the schema is a Calculated member with Total statement
        private static bool IsTotalExpression(SchemaInfo schema)
        {
            // The marker is a one-character string, so Contains below matches it anywhere in the
            // formatted text.
            string totalAppend = '\u007F'.ToString();
            // Non-expression schemas and expressions with a null Expression object both fall
            // through to false.
            if (schema.IsExpression)
            {
                if (schema.Expression != null && schema.Expression.FormattedExpression.Contains(totalAppend)) return true;
            }
            return false;
        }

        /// <summary>
        /// Pairs this box's axis with the element type it displaces: X with Y, Color with
        /// ColorMetadata, and ColorMetadata with Series. Only the first match is removed, even when
        /// FindAll returns several. Other axis types change nothing.
        /// </summary>
        private void GaugeColumnElementValidation()
        {
            if (AxisType == AxisElementType.X)
            {
                List<SchemaInfo> curQry = CurrentDashboardReprt.ActiveReport.ColumnElements.FindAll(i => (i.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Y));
                if (curQry.Count > 0)
                {
                    CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(curQry[0]);
                    // Index 0 of SchemaInfos is dropped regardless of where the removed report
                    // element sat, so both lists lose one item each.
                    this.SchemaInfos.RemoveAt(0);
                }
            }
            else if (AxisType == AxisElementType.Color)
            {
                List<SchemaInfo> curQry = CurrentDashboardReprt.ActiveReport.ColumnElements.FindAll(i => (i.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.ColorMetadata));
                if (curQry.Count > 0)
                {
                    CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(curQry[0]);
                    this.SchemaInfos.RemoveAt(0);
                }
            }
            else if (AxisType == AxisElementType.ColorMetadata)
            {
                List<SchemaInfo> curQry = CurrentDashboardReprt.ActiveReport.ColumnElements.FindAll(i => (i.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Series));
                if (curQry.Count > 0)
                {
                    CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(curQry[0]);
                    this.SchemaInfos.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Uses the same remove-first-match step as the gauge check, pairing X with Y, TimeLine
        /// with Metadata, and Location with LocationMetaData.
        /// </summary>
        private void CardColumnElementValidation(ref int dropIndex)
        {
            if (AxisType == AxisElementType.X)
            {
                List<SchemaInfo> curQry = CurrentDashboardReprt.ActiveReport.ColumnElements.FindAll(i => (i.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Y));
                if (curQry.Count > 0)
                {
                    CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(curQry[0]);
                    this.SchemaInfos.RemoveAt(0);
                }
            }
            else if (AxisType == AxisElementType.TimeLine)
            {
                List<SchemaInfo> curQry = CurrentDashboardReprt.ActiveReport.ColumnElements.FindAll(i => (i.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.Metadata));
                if (curQry.Count > 0)
                {
                    CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(curQry[0]);
                    this.SchemaInfos.RemoveAt(0);
                    // Writes 0 back through the ref parameter, so the caller sees a drop position
                    // of 0 after this removal; the X branch never changes dropIndex.
                    dropIndex = 0;
                }
            }
            else if (AxisType == AxisElementType.Location)
            {
                List<SchemaInfo> curQry = CurrentDashboardReprt.ActiveReport.ColumnElements.FindAll(i => (i.AxisType == Syncfusion.Dashboard.Base.Data.AxisType.LocationMetaData));
                if (curQry.Count > 0)
                {
                    CurrentDashboardReprt.ActiveReport.ColumnElements.Remove(curQry[0]);
                    this.SchemaInfos.RemoveAt(0);
                    dropIndex = 0;
                }
            }
        }

        private static void RestrictFieldsInSsasConnection()
        {
        }

        #endregion Private Methods
    }
}
