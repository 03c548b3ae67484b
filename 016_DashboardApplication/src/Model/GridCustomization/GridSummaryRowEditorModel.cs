namespace DashboardApplication.Model.GridCustomization
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using DashboardApplication.ChildWindows;
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.Modules;
    using DashboardApplication.ViewModel;
    using Syncfusion.Dashboard.Base;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.Engine;
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// Implements the GridSummaryRowEditorModel
    /// </summary>
    public class GridSummaryRowEditorModel : ViewModelBase
    {
        /// <summary>
        /// The _unique column name
        /// </summary>
        private string _uniqueColumnName;

        /// <summary>
        /// The _color
        /// </summary>
        private string _color;

        /// <summary>
        /// The _summary row schema
        /// </summary>
        private SchemaInfo _summaryRowSchema;

        /// <summary>
        /// The _measure summary item source
        /// </summary>
        private List<string> _measureSummaryItemSource;

        /// <summary>
        /// The _dimension summary item source
        /// </summary>
        private List<string> _dimensionSummaryItemSource;

        /// <summary>
        /// The _is auto
        /// </summary>
        private bool _isAuto;

        /// <summary>
        /// The _selected summary type
        /// </summary>
        private string _selectedSummaryType;

        /// <summary>
        /// The _show value
        /// </summary>
        private bool _showValue;

        /// <summary>
        /// The _display name
        /// </summary>
        private string _displayName;

        /// <summary>
        /// The is edit
        /// </summary>
        private bool isEdit;

        /// <summary>
        /// The is display name edited
        /// </summary>
        private bool isDisplayNameEdited;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridSummaryRowEditorModel"/> class.
        /// </summary>
        public GridSummaryRowEditorModel()
        {
            // Measures offer every aggregate. Dimensions offer only counts and custom, since the
            // other aggregates need numeric values.
            this.MeasureSummaryItemSource = new System.Collections.Generic.List<string>() { ResourceWrapper.SummaryRowEditorAuto, ResourceWrapper.SummaryRowEditorSum, ResourceWrapper.SummaryRowEditorMin, ResourceWrapper.SummaryRowEditorMax, ResourceWrapper.SummaryRowEditorCount, ResourceWrapper.SummaryRowEditorAverage, ResourceWrapper.SummaryRowEditorDistinctCount, ResourceWrapper.SummaryRowEditorCustom };
            this.DimensionSummaryItemSource = new System.Collections.Generic.List<string>() { ResourceWrapper.SummaryRowEditorCount, ResourceWrapper.SummaryRowEditorDistinctCount, ResourceWrapper.SummaryRowEditorCustom };
        }

        /// <summary>
        /// Gets or sets the type of the selected summary.
        /// </summary>
        /// <value>
        /// The type of the selected summary.
        /// </value>
        public string SelectedSummaryType
        {
            get
            {
                return this._selectedSummaryType;
            }

            set
            {
                this._selectedSummaryType = value;
                this.OnPropertyChanged("SelectedSummaryType");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show value].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show value]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowValue
        {
            get
            {
                return this._showValue;
            }

            set
            {
                this._showValue = value;
                this.OnPropertyChanged("ShowValue");
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }

            set
            {
                // An expression column must keep a caption. An empty value is rejected with an
                // alert, and the old name and caption stay unchanged.
                if (this.SummaryRowSchema != null && this.SummaryRowSchema.IsExpression && string.IsNullOrEmpty(value))
                {
                    {
                        AlertBox.Show(ResourceWrapper.ExpressionEditorCaptionShouldNotEmpty, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                        return;
                    }
                }

                this._displayName = value;
                if (this.SummaryRowSchema != null)
                {
                    // The display name is written straight into the schema's caption, so editing
                    // it renames the summary column itself.
                    this.SummaryRowSchema.Caption = value;
                }

                this.OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is display name edited.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is display name edited; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisplayNameEdited
        {
            get
            {
                return this.isDisplayNameEdited;
            }

            set
            {
                // This setter raises no change notification, so the UI does not see updates to
                // this flag.
                this.isDisplayNameEdited = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        /// <value>
        /// The name of the unique column.
        /// </value>
        public string UniqueColumnName
        {
            get
            {
                return this._uniqueColumnName;
            }

            set
            {
                this._uniqueColumnName = value;
                this.OnPropertyChanged("UniqueColumnName");
            }
        }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public string Color
        {
            get
            {
                return this._color;
            }

            set
            {
                this._color = value;
                this.OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Gets or sets the summary row schema.
        /// </summary>
        /// <value>
        /// The summary row schema.
        /// </value>
        public SchemaInfo SummaryRowSchema
        {
            get
            {
                return this._summaryRowSchema;
            }

            set
            {
                this._summaryRowSchema = value;
                this.OnPropertyChanged("SummaryRowSchema");
            }
        }

        /// <summary>
        /// Gets or sets the measure summary item source.
        /// </summary>
        /// <value>
        /// The measure summary item source.
        /// </value>
        public List<string> MeasureSummaryItemSource
        {
            get
            {
                return this._measureSummaryItemSource;
            }

            set
            {
                this._measureSummaryItemSource = value;
                this.OnPropertyChanged("MeasureSummaryItemSource");
            }
        }

        /// <summary>
        /// Gets or sets the dimension summary item source.
        /// </summary>
        /// <value>
        /// The dimension summary item source.
        /// </value>
        public List<string> DimensionSummaryItemSource
        {
            get
            {
                return this._dimensionSummaryItemSource;
            }

            set
            {
                this._dimensionSummaryItemSource = value;
                this.OnPropertyChanged("DimensionSummaryItemSource");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is auto; otherwise, <c>false</c>.
        /// </value>
        public bool IsAuto
        {
            get
            {
                return this._isAuto;
            }

            set
            {
                this._isAuto = value;
                this.OnPropertyChanged("IsAuto");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is edit.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is edit; otherwise, <c>false</c>.
        /// </value>
        public bool IsEdit
        {
            get
            {
                return this.isEdit;
            }

            set
            {
                this.isEdit = value;
                this.OnPropertyChanged("IsEdit");
            }
        }
    }
}
