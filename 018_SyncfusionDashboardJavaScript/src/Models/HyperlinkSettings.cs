/*
 * Holds four on/off switches, each false until set, that choose which pivot cells render as
 * hyperlinks: value cells, row headers, column headers and summary cells. Each switch is a private
 * field that a public property reads and writes unchanged. The property's JsonProperty attribute
 * fixes the camel-case key it serializes under, so renaming a property leaves that key intact.
 */
namespace Syncfusion.Dashboard.JavaScript.Models
{
    using Shared;
    using Shared.Serializer;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Web;
    using JavaScript;

    /// <summary>
    /// ExpandableObjectConverter lets a property grid show these switches as nested, expandable
    /// entries under the owning setting.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class HyperlinkSettings : EJTagHelper
    {
        #region Fields

        /// <summary>
        /// These backing fields have no initializer, so each starts false, matching the
        /// DefaultValue attributes on the properties.
        /// </summary>
        private bool enableValueCellHyperlink;

        
		private bool enableRowHeaderHyperlink;

        
		private bool enableColumnHeaderHyperlink;

        
		private bool enableSummaryCellHyperlink;

        #endregion
        #region Public Properties

        /// <summary>
        /// DefaultValue(false) must agree with the field's starting value, or designers treat the
        /// wrong value as the default.
        /// </summary>
        [JsonProperty("enableValueCellHyperlink")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
		
        public bool EnableValueCellHyperlink
        {
            get
            {
                return this.enableValueCellHyperlink;
            }

            set
            {
                // The value is stored as given, with no check and no other effect.
                this.enableValueCellHyperlink = value;
            }
        }

        [JsonProperty("enableRowHeaderHyperlink")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
		
        public bool EnableRowHeaderHyperlink
        {
            get
            {
                return this.enableRowHeaderHyperlink;
            }

            set
            {
                this.enableRowHeaderHyperlink = value;
            }
        }

        [JsonProperty("enableColumnHeaderHyperlink")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
		
        public bool EnableColumnHeaderHyperlink
        {
            get
            {
                return this.enableColumnHeaderHyperlink;
            }

            set
            {
                this.enableColumnHeaderHyperlink = value;
            }
        }

        [JsonProperty("enableSummaryCellHyperlink")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
		
        public bool EnableSummaryCellHyperlink
        {
            get
            {
                return this.enableSummaryCellHyperlink;
            }

            set
            {
                this.enableSummaryCellHyperlink = value;
            }
        }

        #endregion
    }
}
