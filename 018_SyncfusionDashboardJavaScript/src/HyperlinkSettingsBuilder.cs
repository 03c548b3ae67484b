using System;

namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// HyperlinkSettingsBuilder is a class used to sets the properties for enable or disable hyperlink applied to the pivot grid headers and value cells.
    /// </summary>
    public class HyperlinkSettingsBuilder
    {
        /// <summary>
        /// Replaced by the constructor argument. The builder edits the caller's settings object.
        /// </summary>
        private Models.HyperlinkSettings hyperlinkSettings = new Models.HyperlinkSettings();
        public HyperlinkSettingsBuilder(Models.HyperlinkSettings hyperlinkSettings)
        {
            this.hyperlinkSettings = hyperlinkSettings;
        }

        /// <summary>
        /// Specifies the settings for enable hyperlink for value cell in PivotGrid control. 
        /// </summary>
        /// <param name="enableValueCellHyperlink">Specify the Boolean value</param>
        /// <returns>HyperlinkSettingsBuilder</returns>
        public HyperlinkSettingsBuilder EnableValueCellHyperlink(bool enableValueCellHyperlink)
        {
            // The four flags are independent booleans. Setting one does not affect the others.
            this.hyperlinkSettings.EnableValueCellHyperlink = enableValueCellHyperlink;
            return this;
        }

        /// <summary>
        /// Specifies the settings for enable hyperlink for row header in PivotGrid control. 
        /// </summary>
        /// <param name="enableRowHeaderHyperlink">Specify the Boolean value</param>
        /// <returns>HyperlinkSettingsBuilder</returns>
        public HyperlinkSettingsBuilder EnableRowHeaderHyperlink(bool enableRowHeaderHyperlink)
        {
            this.hyperlinkSettings.EnableRowHeaderHyperlink = enableRowHeaderHyperlink;
            return this;
        }

        /// <summary>
        /// Specifies the settings for enable hyperlink for column header in PivotGrid control. 
        /// </summary>
        /// <param name="enableColumnHeaderHyperlink">Specify the Boolean value</param>
        /// <returns>HyperlinkSettingsBuilder</returns>
        public HyperlinkSettingsBuilder EnableColumnHeaderHyperlink(bool enableColumnHeaderHyperlink)
        {
            this.hyperlinkSettings.EnableColumnHeaderHyperlink = enableColumnHeaderHyperlink;
            return this;
        }

        /// <summary>
        /// Specifies the settings for enable hyperlink for summary cell in PivotGrid control. 
        /// </summary>
        /// <param name="enableSummaryCellHyperlink">Specify the Boolean value</param>
        /// <returns>HyperlinkSettingsBuilder</returns>
        public HyperlinkSettingsBuilder EnableSummaryCellHyperlink(bool enableSummaryCellHyperlink)
        {
            // Only stores the flag. The click handler itself is registered separately, through
            // SummaryCellHyperlinkClick on the client events builder.
            this.hyperlinkSettings.EnableSummaryCellHyperlink = enableSummaryCellHyperlink;
            return this;
        }
    }
}
