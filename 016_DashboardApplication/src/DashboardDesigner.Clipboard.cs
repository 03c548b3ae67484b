using System.Windows.Controls;

namespace DashboardApplication
{
    public partial class DashboardDesigner : UserControl
    {
        /// <summary>The widget that Copy took, which Paste duplicates.</summary>
        private string copiedControlName;

        /// <summary>Copy takes the widget selected on the dashboard.</summary>
        internal void CopyControl()
        {
            if (this.SelectedControl != null && !this.IsInControlDesigner)
            {
                this.copiedControlName = this.SelectedControl.Name;
                this.CloneControl = this.SelectedControl;
                this.MainWindow.PasteMenu.IsEnabled = true;
            }
        }

        /// <summary>
        /// Paste adds a duplicate of the copied widget, settings and data fields included, while
        /// the widget is still on the dashboard.
        /// </summary>
        internal void PasteControl()
        {
            if (this.copiedControlName != null && !this.IsInControlDesigner && this.CurrentDashboardReport.WidgetCollection.ContainsKey(this.copiedControlName))
            {
                this.AddControlToCanvas(this.copiedControlName);
            }
        }
    }
}
