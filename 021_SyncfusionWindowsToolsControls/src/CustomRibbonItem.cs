/*
 * Wraps a ribbon control for display: the constructor picks the control to wrap, keeps it as
 * SourceElement and copies its label into a field that raises PropertyChanged when set. SmallIcon
 * is not copied and is read from the wrapped control on each access. ToolTip and the r_ properties
 * are plain storage.
 */
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;

namespace Syncfusion.Windows.Tools.Controls
{
    public class CustomRibbonItem: IRibbonControl, INotifyPropertyChanged
    {
        private string label;

        internal IRibbonControl SourceElement { get; set; }

        public CustomRibbonItem(object source)
        {
            // A FrameworkElement whose Tag is a RibbonCommandProvider is replaced by a
            // QuickAccessToolBarItem built from that provider, so the new item is wrapped instead
            // of the element. After this step the source must be an IRibbonControl, because its
            // Label is read directly.
            if (source is FrameworkElement && ((source as FrameworkElement).Tag is RibbonCommandProvider))
            {
                source = new QuickAccessToolBarItem((source as FrameworkElement).Tag as RibbonCommandProvider);
            }
            SourceElement = source as IRibbonControl;
            Label = (source as IRibbonControl).Label;
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Label"));
            }
        }

        public string r_AutomationID { get ; set ;}

        public string r_Name { get; set; }

        /// <summary>
        /// Reads through SourceElement, so it follows later icon changes on the wrapped control and
        /// raises no change notification.
        /// </summary>
        public ImageSource SmallIcon
        {
            get { return SourceElement.SmallIcon; }
        }

        public object ToolTip { get; set; }

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
