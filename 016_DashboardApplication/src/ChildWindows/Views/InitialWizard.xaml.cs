using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using System.Windows.Markup;
using DashboardApplication.Commands;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for InitialWizard.xaml
    /// </summary>
    public partial class InitialWizard : DDModalWindow
    {
        #region ViewModel
        InitialWizardViewModel _initialWizard;
        public InitialWizardViewModel InitialWizardViewModel
        {
            get { return _initialWizard; }
            set { _initialWizard = value; }
        }
        #endregion

        #region ctor
        public InitialWizard()
        {
            InitializeComponent();
            // Assumes the application's main window is a MainWindow; any other main window makes
            // this a null dereference at construction.
            DashboardDesigner dashboardDesigner = (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner; 
            // Routes CreateNewDataSource from inside the wizard to the designer's handler, so the
            // command works while this modal window has focus.
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(DashboardCommands.CreateNewDataSource,dashboardDesigner.CreateNewDataSource));
            this.DataContext = InitialWizardViewModel = new InitialWizardViewModel();

            // Set the binding to the ViewModel's status property.
            // Note: Defining the bindings in the code-behind since the binding in XAML is not very flexible with how
            // to create Source property and the OneWayToSource complicates the binding defintion in XAML.
            this.SetBinding(IsCloseProperty, new System.Windows.Data.Binding("IsClose") { Source = InitialWizardViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
            // Keeps the "don't ask again" checkbox state in sync with the view model in both
            // directions; the window property itself has no callback.
            this.SetBinding(IsCheckedProperty, new System.Windows.Data.Binding("IsDoNotAskChecked") { Source = InitialWizardViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
        }
        #endregion

        #region IsClose

        /// <summary>
        /// Indicates whether to close or not
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
            "IsClose", typeof(bool), typeof(InitialWizard), new PropertyMetadata(false,
            (obj, args) =>
            {
                // Only a change to true closes the wizard; setting false or true again does
                // nothing.
                if ((bool)args.NewValue)
                    (obj as InitialWizard).Close();
            })
        );

        /// <summary>
        /// Gets or Sets the IsClose property. This dependency property 
        /// indicates whether to close or not.
        /// </summary>
        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set { SetValue(IsCloseProperty, value); }
        }

        #endregion

        #region IsChecked property
        
        /// <summary>
        /// Identifies the IsChecked dependency property
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof(bool), typeof(InitialWizard), new PropertyMetadata(false));

        /// <summary>
        /// Gets or Sets the IsChecked property. This dependency property 
        /// indicates whether do not ask checkbox is checked or not
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        #endregion
    }
}
