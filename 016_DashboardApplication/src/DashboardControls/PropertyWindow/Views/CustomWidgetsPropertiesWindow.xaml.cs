using DashboardApplication.DashboardControls.PropertyWindow.ViewModel;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.DashboardControls.PropertyWindow.Views
{
    /// <summary>
    /// Interaction logic for CustomWidgetsPropertiesWindow.xaml
    /// </summary>  
    public partial class CustomWidgetsPropertiesWindow : UserControl
    {
        private ObservableCollection<CustomProperty> _customProperties;

        public ObservableCollection<CustomProperty> CustomProperties
        {
            get { return _customProperties; }
            set { _customProperties = value; }
        }


        public CustomWidgetsPropertiesWindow()
        {
            this.InitializeComponent();
            this.ViewModel = this.DataContext as CustomWidgetsPropertiesViewModel;
            this.IsVisibleChanged += CustomWidgetsPropertiesWindow_IsVisibleChanged;
        }

        private void CustomWidgetsPropertiesWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!System.Convert.ToBoolean(e.OldValue))
            {
                ViewModel.CustomWidget.IsPropertyLoaded = false;
            }
        }

        public CustomWidgetsPropertiesViewModel ViewModel { get; set; }

    }
}
