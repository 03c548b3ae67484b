// The default styles of the designer's own controls (DDModalWindow's) are in Themes/Generic.xaml.
[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]

namespace DashboardApplication.CustomControls
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using DashboardApplication.Commands;
    using DashboardApplication.DataConnection.Views;
    using DashboardApplication.DesignLayout;
    using System.Diagnostics.CodeAnalysis;
    using DashboardApplication.CustomControls.Views;
    using DashboardApplication.CustomControls.ViewModel;
    using DashboardApplication.DataConnection.ViewModel;
    using DashboardApplication.ViewModel;

    /// <summary>
    /// <see cref="Window"/> control used in application to display modal windows
    /// Provides additional Dependency properties which extends the capabilities of a modal window.
    /// </summary>
    public class DDModalWindow : Window
    {
        #region Variables

        /// <summary>
        /// Stores the reference to the drag rectangle of the <see cref="DDModalWindow"/> control
        /// </summary>
        private Rectangle dragRectangle;

        /// <summary>
        /// Stores the reference to the header grid control of the <see cref="DDModalWindow"/> control
        /// </summary>
        private Grid headerGrid;

        /// <summary>
        /// Stores the reference to the header row definition of the <see cref="DDModalWindow"/> control
        /// </summary>
        private RowDefinition headerRow;

        /// <summary>
        /// To store touch keyboard process 
        /// </summary>
        private Process touchKeyboardProcess;
        #endregion        

        #region Dependency Properties

        /// <summary>
        /// The Dependency property for the <see cref="ShowHeader"/> property which determines the visibility of the header of the modal window.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(bool), typeof(DDModalWindow), new PropertyMetadata(true));

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes static members of the <see cref="DDModalWindow"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "SuppressMessageAttribute message")]
        static DDModalWindow()
        {
            // This makes WPF look up the default style keyed by DDModalWindow. Without it, the
            // template parts that OnApplyTemplate looks for would not be found.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DDModalWindow), new FrameworkPropertyMetadata(typeof(DDModalWindow)));

            // RegisterClassCommandBinding adds a class-wide handler for every Button. It is
            // registered once here so that constructing windows does not add more bindings.
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(DashboardCommands.CloseUserControl, new ExecutedRoutedEventHandler(CloseUserControl)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DDModalWindow"/> class.
        /// </summary>
        public DDModalWindow()
        {              
            // Defines the Application Main window as owner
            this.Owner = System.Windows.Application.Current.MainWindow;

            // Default for starup is window is placed at the center of its owner window
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Loaded dims the main window and Closed undims it. They are paired, so every modal
            // window must go through both.
            this.Loaded += new RoutedEventHandler(this.DDModalWindow_Loaded);

            this.Closed += new EventHandler(this.DDModalWindow_Closed);

            // Touching a text or password box opens the touch keyboard. Touching anything else
            // closes a keyboard this window opened.
            TouchDown += new EventHandler<System.Windows.Input.TouchEventArgs>(DDModalWindow_TouchDown);
        }

        #endregion

        #region Dependency Properties' Properties

        /// <summary>
        ///  Gets or sets a value indicating whether the header of the modal window is shown or not.
        /// </summary>
        public bool ShowHeader
        {
            get { return (bool)this.GetValue(ShowHeaderProperty); }
            set { this.SetValue(ShowHeaderProperty, value); }
        }

        #endregion


        #region Override Methods

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate(). 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {           
            // The base call must come first so the template is applied before GetTemplateChild is
            // used.
            base.OnApplyTemplate();
            #region drag
            // Get the drag rectangle served for the window
            this.dragRectangle = this.GetTemplateChild("MoveRectangle") as Rectangle;

            // When the header is hidden, HeaderRow and HeaderGrid must exist in the template. They
            // are dereferenced without a null check.
            if (!this.ShowHeader)
            {
                // Get the header row of the window
                this.headerRow = this.GetTemplateChild("HeaderRow") as RowDefinition;

                // Get the header grid of the window
                this.headerGrid = this.GetTemplateChild("HeaderGrid") as Grid;

                // Reset the height of the header row
                this.headerRow.Height = new System.Windows.GridLength(0);

                // Zero size margin to the header grid
                this.headerGrid.Margin = new Thickness(0);
            }
            
            // The drag part is optional. A template without MoveRectangle just gives a window that
            // cannot be dragged.
            if (this.dragRectangle != null)
            {
                this.dragRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(this._dragRectangle_MouseLeftButtonDown);
            }

            #endregion



        }

        #endregion        

        #region EVENT HANDLERS
        /// <summary>
        /// To close the datasourcewizard window window
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">ExecutedRoutedEventArgs arguments</param>
        private static void CloseUserControl(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter is the window to close. A null parameter does nothing.
            if (e.Parameter != null)
            {
                // Each known window type has its view model notified before the window closes, so
                // its cancel and cleanup logic runs. Any other type is only closed.
                if (e.Parameter is DataSourceWizard)
                {
                    DataSourceWizardViewModel viewModel = ((DataSourceWizard)e.Parameter).DataContext as DataSourceWizardViewModel;
                    if (viewModel != null)
                    {
                        viewModel.CloseDataSourceWizardWindow();
                    }
                }
                else if (e.Parameter is CalculatedFieldWindow)
                {
                    CalculatedFieldViewModel viewModel = ((CalculatedFieldWindow)e.Parameter).DataContext as CalculatedFieldViewModel;
                    if (viewModel != null)
                    {
                        viewModel.CloseExpressionEdit();
                    }
                }
                else if (e.Parameter is ChildWindows.Views.LogOn)
                {
                    ((ChildWindows.Views.LogOn)e.Parameter).IsClose = true;
                }
                else if (e.Parameter is ExecuteStoredProcedureParameterWindow)
                {
                    ((ExecuteStoredProcedureParameterWindow)e.Parameter).ViewModel.IsClose = true;
                    ((ExecuteStoredProcedureParameterWindow)e.Parameter).IsClose = true;
                }
                else if (e.Parameter is QueryParameterWindow)
                {
                    ((QueryParameterWindow)e.Parameter).ViewModel.IsClose = true;
                    ((QueryParameterWindow)e.Parameter).IsClose = true;
                }
                else if (e.Parameter is DashboardApplication.Views.UserControls.WeightedAverage)
                {
                    ((DashboardApplication.Views.UserControls.WeightedAverage)e.Parameter).ViewModel.IsClose = true;
                    ((DashboardApplication.Views.UserControls.WeightedAverage)e.Parameter).IsClose = true;
                }
                else if (e.Parameter is DynamicParameterWindow)
                {
                    DynamicParameterViewModel viewModel = ((DynamicParameterWindow)e.Parameter).DataContext as DynamicParameterViewModel;
                    if (viewModel != null)
                    {
                        viewModel.CloseEditorWindow(viewModel.Model);
                    }
                }
                else if (e.Parameter is BinProperties)
                {
                    BinPropertiesViewModel viewModel = ((BinProperties)e.Parameter).DataContext as BinPropertiesViewModel;
                    if (viewModel != null)
                    {
                        // The window itself is passed so the view model can tell which bin window
                        // is being closed.
                        viewModel.CloseBinPropertiesWindow(e.Parameter as BinProperties);
                    }
                }
                //Close Import Global Filter window
                else if (e.Parameter is DashboardApplication.Views.ImportGlobalFilter)
                {
                    ImportGlobalFilterViewModel model = ((DashboardApplication.Views.ImportGlobalFilter)e.Parameter).ViewModel;
                    if (model != null)
                    {
                        // Closing the import window is treated as a cancel. The null argument is
                        // the command parameter.
                        model.CancelCommandExecute(null);
                    }
                }

                ((Window)e.Parameter).Close();
            }
        }

        /// <summary>
        /// Gets called when window closes, sets alpha masking property of main window as false.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>    
        private void DDModalWindow_Closed(object sender, EventArgs e)
        {
            (System.Windows.Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = false;
        }

        /// <summary>
        /// Handles the Loaded event of the DDModalWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DDModalWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The initial wizard is the only modal window that leaves the main window undimmed.
            // The Closed handler still clears the dimming for it.
            if (!(sender is ChildWindows.Views.InitialWizard))
            {
                (System.Windows.Application.Current.MainWindow as MainWindow).EnableLightBoxEffect = true;
            }
        }

        /// <summary>
        /// Invokes the TouchDevice
        /// </summary>
        /// <param name="sender">Object which has send the event</param>
        /// <param name="e">Tocuh Event Args</param>
        private void DDModalWindow_TouchDown(object sender, TouchEventArgs e)
        {
            // The touch source is usually an inner visual of the box, such as its text view. So
            // the search walks up the tree instead of testing the source directly.
            TextBox txtBox = ResizingAdorner.FindParent<TextBox>(e.OriginalSource as DependencyObject);
            PasswordBox pwdBox = ResizingAdorner.FindParent <PasswordBox>(e.OriginalSource as DependencyObject);
            // A text box named "txtHeader" is excluded from opening the keyboard.
            if ((txtBox != null && txtBox.Name != "txtHeader") || pwdBox != null)
            {
                // The path is built from the root of the system drive, for example "C:\" +
                // "Program Files\...\TabTip.exe".
                string filePath = System.IO.Path.GetPathRoot(Environment.SystemDirectory) + "Program Files\\Common Files\\Microsoft Shared\\Ink\\TabTip.exe";
                this.touchKeyboardProcess = System.Diagnostics.Process.Start(filePath);
            }
            
            else
            {
                // Processes are only killed if this window started the keyboard. When it did,
                // every process named TabTip is ended, including ones it did not start.
                if (this.touchKeyboardProcess != null)
                {
                    Process[] p = System.Diagnostics.Process.GetProcessesByName("TabTip");
                    this.touchKeyboardProcess.Dispose();
                    foreach (Process proc in p)
                    {
                        try
                        {
                            proc.Kill();
                        }
                        catch (InvalidOperationException)
                        {
                            // The process has already exited.
                        }
                        catch (System.ComponentModel.Win32Exception)
                        {
                            // The process could not be ended, for example when it runs with higher rights.
                        }
                        finally
                        {
                            proc.Dispose();
                        }

                        this.touchKeyboardProcess = null;
                    }
                }
            }
        }
        

        /// <summary>
        /// Handles the DragDelta event of the Thumb control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">DragDeltaEventArgs arguments</param>
        private void Thumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {            
            // DragMove must be called while the left mouse button is pressed, or it throws.
            this.DragMove();
        }
        
        /// <summary>
        /// Handles the drag event of the drag rectangle of the window
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">MouseButtonEventArgs arguments</param>
        private void _dragRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {            
            // This is where the window is moved, since the header rectangle is its drag handle.
            this.DragMove();
        }

        #endregion
    }
}
