using DashboardApplication.ChildWindows.UserControls;
using DashboardApplication.Helpers;
using DashboardApplication.Modules.SchemaDesigner;
using DashboardApplication.ViewModel;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows;

namespace DashboardApplication.DataConnection.ViewModel
{
    /// <summary>
    /// ViewModel for InitialDataWizard
    /// </summary>
    public class InitialDataWizardViewModel : ViewModelBase
    {
        #region PrivateVariables

        /// <summary>
        /// Hold the value to indicate whether the window has to close
        /// </summary>
        private bool _isClose;

        #endregion

        #region Constructor

        /// <summary>
        /// The wizard view model carries no state beyond IsClose; both commands set it to true, so
        /// the view closes the wizard whichever option the user picks.
        /// </summary>
        public InitialDataWizardViewModel()
        {
            CloseCommand = new RelayCommand(CloseCommandExecuted);
            ImportCommand = new RelayCommand(ImportCommandExecuted);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the command to close the initial data wizard window
        /// </summary>
        public RelayCommand CloseCommand { get; set; }

        /// <summary>
        /// Gets the command to import a data source
        /// </summary>
        public RelayCommand ImportCommand { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets the value to indicate whether the window has to close
        /// </summary>
        public bool IsClose
        {
            get
            {
                return _isClose;
            }
            set
            {
                _isClose = value;
                this.OnPropertyChanged("IsClose");
            }
        }

        /// <summary>
        /// CloseCommandExecuted method for CloseCommand
        /// </summary>
        /// <param name="obj">Working context instance</param>
        private void CloseCommandExecuted(object obj)
        {
            this.IsClose = true;
            // The flag file sits in a per-instance folder under the roaming application data path,
            // keyed by the main window's InstanceGuid, so each instance remembers its own choice.
            // The folder must already exist, otherwise StreamWriter throws.
            string fileitemstore = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)
                        + FileAndDirectoryConstants.SyncfusionDashboard
                        + "App_" + (Application.Current.MainWindow as MainWindow).InstanceGuid
                        + "\\DontShowInitialWizard.xml";
            // StreamWriter overwrites any existing file, so repeated closes leave a single
            // serialized state with IsTrue set.
            using (StreamWriter file = new StreamWriter(fileitemstore))
            {
                CustomMessageState state1 = new CustomMessageState();
                XmlSerializer serializer1 = new XmlSerializer(typeof(CustomMessageState));
                state1.IsTrue = true;
               
                serializer1.Serialize(file, state1);
            }
        }

        /// <summary>
        /// importCommandExecuted method for ImportCommand
        /// </summary>
        /// <param name="obj">Working context instance</param>
        private void ImportCommandExecuted(object obj)
        {
            // The dialog is created before the designer check but shown only when the main window
            // has a DashboardDesigner. Otherwise the wizard just closes and nothing is imported.
            ImportDataSource dataSource = new ImportDataSource();
            this.IsClose = true;
            if ((Application.Current.MainWindow as MainWindow).DashboardDesigner != null)
            {
                dataSource.ShowDialog();
            }
        }

        #endregion
    }
}
