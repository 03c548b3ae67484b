/*
 * Hosts the grid properties panel, which creates its own view model from the main window's event
 * aggregator and sets it as the DataContext for bindings. The delta settings, template column and
 * drag popup are left for outside code to assign.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Syncfusion.Dashboard.Base.Serialization;
using DashboardApplication.Views.GridCustomization;
using System.Windows.Media.Animation;
using System.Windows;
using DashboardApplication.ViewModel;
using DashboardApplication.ViewModel.Customization;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Modules.SchemaDesigner;

namespace DashboardApplication.Views.Customization
{
    /// <summary>
    /// Interaction logic for EjGridPropertiesWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Requirement")]
    public partial class EjGridPropertiesWindow : UserControl
    {
        #region Properties and Inialization
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add to it right away.
        /// </summary>
        internal IList<HeaderAliasPair> ColumnItems = new List<HeaderAliasPair>();
        
        /// <summary>
        /// Stores the EjGrid.Delta Settings
        /// </summary>
        public EjGridDelta DeltaSettings { get; set; }
        public GridTemplateColumn GridTemplateColumn { get; set; }
        internal DragPopup GridDeltaExpression { get; set; }
        public EjGridPropertiesWindow(MainWindowViewModel mainWindowViewModel)
        {
            InitializeComponent();
            // One instance serves as both DataContext and ViewModel. A null mainWindowViewModel
            // throws here.
            this.DataContext = this.ViewModel = new EjGridPropertiesViewModel(mainWindowViewModel.EventAggregator);
        }

        #endregion

        #region Properties        
        public EjGridPropertiesViewModel ViewModel { get; set; }
        #endregion
    }
}
