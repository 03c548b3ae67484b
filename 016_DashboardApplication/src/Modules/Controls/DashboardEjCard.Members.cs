namespace DashboardApplication.Modules.Controls
{
    using System.Collections.Generic;
    using System.Data;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using CardProperties = DashboardApplication.Html.ModelClasses.EjCardProperties;

    /// <summary>
    /// The state the card keeps between data binds: the actual and target values and columns
    /// with their summaries (the previous ones too, to tell a changed field), the ranges of its
    /// indicator, the number formats of its value and additional value, and its load flags.
    /// </summary>
    public partial class DashboardEjCard
    {
        /// <summary>The start of the page the card's browser shows, up to its head.</summary>
        internal const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\" style='height:100%;width:100%;'>\n<head>\n";

        /// <summary>Rows above which a field with many values asks before it is shown.</summary>
        private const int ThresholdValue = 20;

        private SchemaInfo _currentSchemaInfo;

        private string _columnWithHighData = string.Empty;

        private string _actualColumn;

        private string _actualColumnOld;

        private string _targetColumn;

        private string _targetColumnOld;

        private SummaryType _actualSummaryType;

        private SummaryType _actualOldSummaryType;

        private SummaryType _targetSummaryType;

        private SummaryType _targetOldSummaryType;

        private string _HeadertextOld;

        private string _prefix;

        private string _suffix;

        private string _negativeValueFormatting;

        private Separators decimalSeparator;

        private Separators groupSeparator;

        private string _prefixForAdditional;

        private string _suffixForAdditional;

        private string _negativeValueFormattingForAdditional;

        private bool isInitiaLoad;

        /// <summary>
        /// Set by the designer on a card it has just added: the page then draws the default card.
        /// </summary>
        internal bool isDefaultCard;

        private bool fromDataBind;

        private bool isCustomHeaderTextChanged;

        private bool isCompactViewChanged;

        private string minWidth;

        private string minHeight;

        internal double ActualValue { get; set; }

        internal double TargetValue { get; set; }

        internal double MaximumRange { get; set; }

        internal double MinimumRange { get; set; }

        internal double RangeOne { get; set; }

        internal double RangeTwo { get; set; }

        internal double RangeThree { get; set; }

        internal double RangeFour { get; set; }

        /// <summary>The ranges were set by the user rather than worked out from the target.</summary>
        internal bool IsUserSet { get; set; }

        /// <summary>The card's range settings are applied.</summary>
        internal bool IsApplied { get; set; }

        internal bool HasActual { get; set; }

        internal bool ActualEnabled { get; set; }

        internal bool IsConfigured { get; set; }

        internal bool IsMultipleCard { get; set; }

        internal bool ShowContainerHeader { get; set; }

        public bool IgnoreDataWaitAge { get; set; }

        public bool IgnoreAlert { get; set; }

        /// <summary>The rows the card shows after its summaries.</summary>
        internal DataTable FinalizedDt { get; set; }

        /// <summary>The cards shown, one per series value.</summary>
        internal List<CardProperties> CardList { get; set; }

        /// <summary>The field that splits the card into one card per value.</summary>
        internal string SeriesColumn { get; set; }

        internal DateTimeFormat CurrentDateFormat { get; set; }

        internal string FormatForAdditional { get; set; }

        internal string AbbreviationTypeForAdditional { get; set; }

        internal string CultureForAdditional { get; set; }

        internal string NumberOfDecimalsForAdditional { get; set; }

        /// <summary>
        /// Hands the dashboard's parameter columns to the card's page, so parameter references in
        /// its header and subtitle resolve.
        /// </summary>
        internal void InjectParaColumns()
        {
            var mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
            var designer = mainWindow == null ? null : mainWindow.DashboardDesigner;
            object parameterColumns = designer != null && designer.ParameterColumns != null ? designer.ParameterColumns : new object[0];
            this.InjectPropertyToBrowser("ParaColumns", JsonConvert.SerializeObject(parameterColumns));
        }

        /// <summary>
        /// A size change from the layout ends the control design mode: the page drops its
        /// responsive layout, as the tree map does.
        /// </summary>
        internal void DashboardEjCard_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            this.IsInControlDesign = false;
            this.InjectPropertyToBrowser("Responsive", this.IsInControlDesign.ToString().ToLowerInvariant());
        }
    }
}
