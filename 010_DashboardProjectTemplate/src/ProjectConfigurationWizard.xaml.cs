/*
 * A wizard page whose bindings resolve against its own MainWindowViewModel, which is created with
 * the control and set as its DataContext after the XAML loads.
 */
using System.Windows.Controls;

#region

using WizardBase;
using WebProjectWizardBase;
using Microsoft.Win32;


#endregion

namespace DashboardProjectTemplate
{
    public partial class ProjectConfigurationWizard : UserControl
    {
        private Feature _selectedControl;
        private MainWindowViewModel _refWizardVM = new MainWindowViewModel();

        #region Constructor

        public ProjectConfigurationWizard()
        {
            this.InitializeComponent();
            this.DataContext = _refWizardVM;
        }
        #endregion
    }
}
