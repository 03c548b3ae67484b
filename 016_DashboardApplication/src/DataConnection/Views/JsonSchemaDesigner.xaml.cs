/*
 * Hosts a modal window for designing a JSON schema. The constructor loads the XAML content, then
 * builds the view model from the connection details, the table collection and the multiple-table
 * flag. It uses that same instance both as the DataContext for the bindings and behind the
 * read-only ViewModel property.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.Localization;
using Syncfusion.Dashboard.Json.Base.Connection;
using Syncfusion.Dashboard.Json.Base.Schema;

namespace DashboardApplication.DataConnection.Views
{    
    public partial class JsonSchemaDesigner : DDModalWindow
    {
        readonly JsonSchemaDesignerViewModel viewModel;

        public JsonSchemaDesignerViewModel ViewModel { get { return viewModel; } }

        public JsonSchemaDesigner(JsonConnectionDetails jsonConnectionDetails, ObservableCollection<JsonTableInfo> jsonTableInfoCollection, bool allowMultipleTables)
        {
            InitializeComponent();

            DataContext = viewModel = new JsonSchemaDesignerViewModel(jsonConnectionDetails, jsonTableInfoCollection, allowMultipleTables);
        }
    }
}
