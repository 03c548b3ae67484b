/*
 * Creates its own view model in the constructor, uses it as the DataContext, and binds the
 * control's IsClose dependency property two-way to that view model's IsClose. Either side can then
 * change the shared flag and the other sees it.
 */
#region Using directives
using DashboardApplication.ChildWindows.ViewModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
#endregion // Using directives.


#pragma warning disable 1591

namespace DashboardApplication.ChildWindows.Views {
    /// <summary>
    /// ScrollableDashboardDataWizard
    /// </summary>
    public partial class ScrollableDashboardDataWizard : System.Windows.Controls.UserControl {
        #region constructor

        public ScrollableDashboardDataWizard()
        {
            // InitializeComponent runs first so the XAML elements exist before the DataContext is
            // set. Their bindings then resolve against the new view model.
            this.InitializeComponent();
            // Initialize datacontext of the ScrollableDashboardDataWizard.
            this.DataContext = this.ScrollableDashboardDataWizardViewModel = new ScrollableDashboardDataWizardViewModel();
            // Set Binding for close the wizard.
            this.SetBinding(IsCloseProperty, new Binding("IsClose") { Source = this.ScrollableDashboardDataWizardViewModel, Mode = BindingMode.TwoWay });
        }
        #endregion //constructor

        #region Properties

        #region ScrollableDashboardDataWizardViewModel

        private ScrollableDashboardDataWizardViewModel _scollableDashboardDataWizard;
        /// <summary>
        /// Gets or sets the ScrollableDashboardDataWizardViewModel.
        /// </summary>
        /// <value>
        /// The ScrollableDashboardDataWizardViewModel.
        /// </value>
        public ScrollableDashboardDataWizardViewModel ScrollableDashboardDataWizardViewModel
        {
            get { return this._scollableDashboardDataWizard ; }
            // Replacing this property later does not move the DataContext or the IsClose binding.
            // Both keep the view model made in the constructor.
            set { this._scollableDashboardDataWizard = value; }
        }

        #endregion // ScrollableDashboardDataWizardViewModel
        #endregion //Properties

        #region IsClose
        /// <summary>
        /// Registered with a default of false. The two-way binding set in the constructor then
        /// supplies the view model's value instead.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
          DependencyProperty.Register("IsClose", typeof(bool), typeof(ScrollableDashboardDataWizard), new PropertyMetadata(false,
              (obj, args) =>
              {
                  bool newValue = (bool)args.NewValue;
              }));

        /// <summary>
        /// Gets or sets the value whether it is closable.
        /// </summary>
        /// <value>
        /// IsClose
        /// </value>
        public bool IsClose
        {
            get
            {
                return (bool)GetValue(IsCloseProperty);
            }
            set
            {
                // Because the binding is two-way, a value set here is also written back to the
                // view model's IsClose.
                SetValue(IsCloseProperty, value);
            }
        }


        #endregion //IsClose

    }
}
