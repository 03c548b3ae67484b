namespace DashboardConnectionSwitcher.CustomControls
{
    using DashboardConnectionSwitcher.ChildWindows.Views;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;

    /// <summary>
    /// Represents customized window for all the child window within this application
    /// </summary>
    public class CustomWindow : Window
    {
        /// <summary>
        /// Identifies show header property
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(bool), typeof(CustomWindow), new PropertyMetadata(true));
        
        /// <summary>
        /// Member that holds the rectangle, which helps to drag the window.
        /// </summary>
        private Rectangle dragRectangle;

        /// <summary>
        /// Member that holds the header grid.
        /// </summary>
        private Grid headerGrid;

        /// <summary>
        /// Member that holds the header row of the custom window.
        /// </summary>
        private RowDefinition headerRow;
        
        /// <summary>
        /// Initializes static members of the <see cref="CustomWindow"/> class.
        /// </summary>
        static CustomWindow()
        {
            // This is a class-level binding for every Button and is registered once for the type.
            CommandManager.RegisterClassCommandBinding(typeof(Button), new CommandBinding(Commands.CloseUserControl, CloseUserControl));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomWindow"/> class. 
        /// </summary>
        public CustomWindow()
        {
            // Owner is the application's main window, which must already exist; this is also what
            // makes CenterOwner place the window over it.
            this.Owner = Application.Current.MainWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        public bool ShowHeader
        {
            get
            {
                return (bool)this.GetValue(ShowHeaderProperty);
            }

            set
            {
                this.SetValue(ShowHeaderProperty, value);
            }
        }

        /// <summary>
        /// Called when apply template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.dragRectangle = this.GetTemplateChild("MoveRectangle") as Rectangle;
            // Header parts are only fetched when hiding; a template missing "HeaderRow" or
            // "HeaderGrid" throws here when ShowHeader is false.
            if (!this.ShowHeader)
            {
                this.headerRow = this.GetTemplateChild("HeaderRow") as RowDefinition;
                this.headerGrid = this.GetTemplateChild("HeaderGrid") as Grid;
                this.headerRow.Height = new GridLength(0);
                // The margin is cleared too so no gap remains where the header row was.
                this.headerGrid.Margin = new Thickness(0);
            }

            if (dragRectangle != null)
            {
                // DragMove requires the left button to be down, which holds because it is only
                // called from this handler.
                dragRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(DragRectangleMouseLeftButtonDown);
            }
        }
        
        /// <summary>
        /// Drag rectangle mouse left button down.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event argument instance.</param>
        private void DragRectangleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Close the User control.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event argument instance.</param>
        private static void CloseUserControl(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter is expected to be the window to close; an error report window
            // is additionally marked as cancelled before closing.
            ErrorReportWindow errorReport = e.Parameter as ErrorReportWindow;
            if (errorReport != null)
            {
                errorReport.ViewModel.IsCancel = true;
            }

            (e.Parameter as Window).Close();
        }
    }
}
