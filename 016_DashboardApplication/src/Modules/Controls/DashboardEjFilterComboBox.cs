namespace DashboardApplication.Modules.Controls
{
    /// <summary>
    /// The combo box filter: the values of a column to pick one or more from, filtering the
    /// other widgets. It lists and selects its values as the list box filter does, with the
    /// combo box's own settings.
    /// </summary>
    public class DashboardEjFilterComboBox : DashboardEjListBox
    {
        public DashboardEjFilterComboBox()
        {
            this.ShowAsListBox = true;
        }

        /// <summary>
        /// Set while the combo box waits for its template, so the canvas selects it once shown.
        /// </summary>
        public bool IsNewDashboardEjFilterComboBox
        {
            get { return this.IsNewDashboardEjListBox; }
            set { this.IsNewDashboardEjListBox = value; }
        }

        /// <summary>
        /// Set when more than one value may be picked.
        /// </summary>
        public bool EnableMultipleSelection { get; set; }

        /// <summary>
        /// Set when the first value is picked when the dashboard opens.
        /// </summary>
        public bool SelectFirstItemByDefault { get; set; }

        /// <summary>
        /// Indices of the values picked when the dashboard opens, comma separated.
        /// </summary>
        public string DefaultSelectedIndices { get; set; }

        /// <summary>
        /// Set when the values are shown as a list in the designer.
        /// </summary>
        public bool ShowAsListBox { get; set; }

        public override IDashboardItem Clone()
        {
            return new DashboardEjFilterComboBox
            {
                DataEngine = this.DataEngine,
                CurrentDashboardReport = this.CurrentDashboardReport,
                Background = this.Background,
                ToolTip = this.ToolTip,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                ControlColumn = this.ControlColumn,
                SelectedValues = this.SelectedValues,
                IsMasterFilter = this.IsMasterFilter,
                SelectedFilterInfo = this.SelectedFilterInfo,
                IsUserSetValue = this.IsUserSetValue,
                ActionCollection = this.ActionCollection,
                ControlType = this.ControlType,
                DisplayName = this.DisplayName,
                EnableMultipleSelection = this.EnableMultipleSelection,
                SelectFirstItemByDefault = this.SelectFirstItemByDefault,
                DefaultSelectedIndices = this.DefaultSelectedIndices,
                ShowAsListBox = this.ShowAsListBox
            };
        }
    }
}
