/*
 * A modal dialog for confirming a file name, whose view model serves as both data context and
 * close signal. The IsClose dependency property is bound two-way to the view model's IsClose, so
 * the view model closes the window by setting its flag. Text edits and upload-mode choices are not
 * handled here. They are sent as routed commands, and the command bindings on this window pass
 * them on to the view model's handlers. Those bindings are added in the constructor, so they are
 * in place before any control event can fire.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.Commands;
using DashboardApplication.CustomControls;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for ConfirmFileName.xaml
    /// </summary>
    public partial class ConfirmFileName : DDModalWindow
    {
        #region Properties

        /// <summary>
        /// The change callback closes the window only when the new value is true, so setting the
        /// flag back to false has no effect on the window.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
            DependencyProperty.Register(
                "IsClose",
               typeof(bool),
                typeof(ConfirmFileName),
                new PropertyMetadata(false,
                    new PropertyChangedCallback((obj, args) =>
                    {
                        if ((bool)args.NewValue)
                        {
                            (obj as ConfirmFileName).Close();
                        }
                    })
                ));

        public bool IsClose
        {
            get
            {
                return (bool)GetValue(IsCloseProperty);
            }
            set
            {
                SetValue(IsCloseProperty, value);
            }
        }

        /// <summary>
        /// This is the same object as DataContext, and it is the source of the IsClose binding and
        /// of both command handlers.
        /// </summary>
        public ConfirmFileNameViewModel ViewModel { get; set; }

        #endregion Properties

        #region Constructor

        public ConfirmFileName()
        {
            InitializeComponent();
            // The view model must exist before the next lines, because the binding source and the
            // command handlers both read this.ViewModel.
            DataContext = ViewModel = new ConfirmFileNameViewModel();
            // Two-way mode lets a change from either side reach the other, so the view model
            // setting IsClose to true runs the closing callback.
            SetBinding(IsCloseProperty, new Binding() { Source = this.ViewModel, Path = new PropertyPath("IsClose"), Mode = BindingMode.TwoWay }); 
            // The bindings sit on the window, so a routed command executed with a child control as
            // its target bubbles up to here and reaches the view model handler.
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RenameFileExistCommand, this.ViewModel.RenameFileExistEvent));
            this.CommandBindings.Add(new CommandBinding(DashboardCommands.RenameFileSelectionCommand, this.ViewModel.RenameFileSelectionChangedEvent));
        }

        #endregion Constructor

        /// <summary>
        /// A typed new name is checked through the rename command, with the edited entry as its
        /// parameter and the text box as its source.
        /// </summary>
        private void RenameText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The parameter is the text box's own DataContext, which is the edited entry, not the
            // window's view model.
            var textBox = (TextBox)sender;
            DashboardCommands.RenameFileExistCommand.Execute(textBox.DataContext, textBox);
        }

        /// <summary>
        /// A chosen upload mode is checked through the selection command, with the chosen item as
        /// its source.
        /// </summary>
        private void UploadMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // ContainerFromItem returns null when no container has been generated for the selected
            // item, and in that case no command is sent.
            var item = comboBox.ItemContainerGenerator.ContainerFromItem(comboBox.SelectedItem) as ComboBoxItem;
            if (item != null)
            {
                DashboardCommands.RenameFileSelectionCommand.Execute(comboBox.DataContext, item);
            }
        }
    }
}
