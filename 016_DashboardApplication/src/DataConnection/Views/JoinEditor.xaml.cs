/*
 * Serves as the modal join editor window, with all join logic held in a JoinEditorViewModel
 * created in the constructor. The constructor makes that view model the binding source and maps
 * each routed command raised inside the window to one of its handlers. The view model closes the
 * window by raising a change for CloseWindow, which the window watches. A separate handler blanks
 * the Tag of a popup whenever it closes.
 */
using DashboardApplication.Commands;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace DashboardApplication.DataConnection.Views
{
    /// <summary>
    /// Interaction logic for JoinEditor.xaml
    /// </summary>
    public partial class JoinEditor : DDModalWindow
    {
        public JoinEditor()
        {
            InitializeComponent();
            // One instance serves as both the XAML binding source and the ViewModel property, so
            // the commands and the close check below act on the same state the bindings show.
            this.DataContext = ViewModel = new JoinEditorViewModel();
            // The view model never holds a reference to the window, so this subscription is its
            // only way to close it.
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // These bindings sit on the window, so each command raised by a child control bubbles
            // up to here and is sent to the matching view model method.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.CheckBoxClickCommand, ViewModel.CheckboxClickEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.ButtonClickCommand, ViewModel.ButtonClickEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RemoveConditionButtonClickCommand, ViewModel.RemoveConditionButtonClickEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.LeftColumnSelectionChanged,ViewModel.LeftColumnSelectionChangedEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RightColumnSelectionChanged,ViewModel.RightColumnSelectionChangedEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.LeftTableSelectionChangedCommand, ViewModel.LeftTableSelectionChangedEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RightTableSelectionChangedCommand, ViewModel.RightTableSelectionChangedEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RightValueClickCommand, ViewModel.RightValueClickEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.JoinEditorConditionsSelectionChangedCommand, ViewModel.JoinEditorConditionsSelectionChangedEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.SearchTextChangedCommand, ViewModel.SearchTextChangedEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RightValueSelectionChangeCommand, ViewModel.RightValueSelectionChangeEvent));
        }

        public JoinEditorViewModel ViewModel { get; set; }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property are ignored.
            if (e.PropertyName.Equals("CloseWindow"))
            {
                // Setting CloseWindow to false raises the change but leaves the window open.
                if (ViewModel != null && ViewModel.CloseWindow)
                {
                    Close();
                }
            }
        }

        public void Popup_Closing(object sender, System.EventArgs e)
        {
            // A sender that is not a Popup is ignored.
            var popup = sender as Popup;
            if(popup!=null)
            {
                // The Tag is emptied each time the popup closes.
                popup.Tag = string.Empty;
            }
        }
    }
}
