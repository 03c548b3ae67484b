/*
 * Base window that takes its look from a default style keyed to this type and adds moving, closing
 * and an optional header. A rectangle named MoveRectangle in the template starts DragMove on a
 * left mouse press. Any Thumb drag inside the window does the same. The close command, bound on
 * every Button, closes whatever window is passed as its parameter. Setting ShowHeader to false
 * before the template is applied collapses the header row.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Syncfusion.DashboardService.Configuration.Commands;

namespace Syncfusion.DashboardService.Configuration.CustomControl
{
    public class CustomWindow : Window
    {
        /// <summary>
        /// Registered once as a static field; registering the same name twice for this owner type
        /// throws.
        /// </summary>
        static readonly DependencyProperty showHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(bool), typeof(CustomWindow), new PropertyMetadata(true));

        Rectangle dragRectangle;
        RowDefinition headerRow;
        Grid headerGrid;

        static CustomWindow()
        {
            // Makes WPF look up the default style keyed by CustomWindow instead of the plain
            // Window style. That style supplies the template parts named below.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomWindow), new FrameworkPropertyMetadata(typeof(CustomWindow)));
        }

        public CustomWindow() 
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Bound at class level on Button, so any button that issues this command closes the
            // window given as its command parameter.
            CommandManager.RegisterClassCommandBinding(
                typeof(Button), new CommandBinding(ConfigurationCommands.CloseUserControl, CloseUserControl));

            // A Thumb of the window's template (its title) moves the window as it is dragged.
            this.AddHandler(System.Windows.Controls.Primitives.Thumb.DragDeltaEvent, new System.Windows.Controls.Primitives.DragDeltaEventHandler(this.Thumb_DragDelta));
        }

        public bool ShowHeader
        {
            get
            {
                return (bool)GetValue(showHeaderProperty);
            }

            set
            {
                SetValue(showHeaderProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.dragRectangle = this.GetTemplateChild("MoveRectangle") as Rectangle;

            // Read once, when the template is applied. Changing ShowHeader later neither hides nor
            // restores the header.
            if (this.ShowHeader == false)
            {
                this.headerRow = this.GetTemplateChild("HeaderRow") as RowDefinition;
                this.headerGrid = this.GetTemplateChild("HeaderGrid") as Grid;
                // A zero-height row hides the header, and clearing the grid's margin removes the
                // space it would leave.
                this.headerRow.Height = new GridLength(0);
                this.headerGrid.Margin = new Thickness();
            }

            // If the template has no MoveRectangle, only Thumb drags move the window.
            if (this.dragRectangle != null)
            {
                this.dragRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(this._dragRectangle_MouseLeftButtonDown);
            }
        }

        private void _dragRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Thumb_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            DragMove();
        }

        private void CloseUserControl(object sender, ExecutedRoutedEventArgs e)
        {
            // A null parameter is ignored.
            if (e.Parameter != null)
            {
                (e.Parameter as Window).Close();
            }
        }
    }
}
