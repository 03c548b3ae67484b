/*
 * Fills the value-direction combo box with two localized choices and takes the gauge view model
 * from the DataContext that the XAML supplies.
 */
namespace DashboardApplication.Views.Customization
{
    #region Using Directives
    using System.Collections.Generic;
    using System.Windows.Controls;
    using DashboardApplication.Localization;
    using DashboardApplication.ViewModel.Customization;
    #endregion Using Directives

    /// <summary>
    /// Interaction logic for EjGaugePropertiesUC.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Requirement")]
    public partial class EjGaugePropertiesUserControl : UserControl
    {
        #region Constructor
        public EjGaugePropertiesUserControl()
        {
            this.InitializeComponent();
            // Order matters: low-is-good is added first, so it is index 0 and high-is-good is
            // index 1.
            var valueDirection = new List<string>();
            valueDirection.Add(ResourceWrapper.PropertiesWindowHeaderTextValueDirectionLowIsGood);
            valueDirection.Add(ResourceWrapper.PropertiesWindowHeaderTextValueDirectionHighIsGood);
            // If the DataContext is not an EjGaugePropertiesViewModel, the as cast quietly leaves
            // ViewModel null.
            this.ViewModel = this.DataContext as EjGaugePropertiesViewModel;
            this.cmbValueDirection.ItemsSource = valueDirection;
        } 
        #endregion

        public EjGaugePropertiesViewModel ViewModel { get; set; }
    }
}
