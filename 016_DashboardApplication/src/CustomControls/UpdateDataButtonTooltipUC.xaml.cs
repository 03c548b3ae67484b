using System.Windows.Controls;
using DashboardApplication.Localization;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// The tip beside the data preview's Update data button: what the button does, or, once the
    /// data design changed, that the preview waits for an update.
    /// </summary>
    public partial class UpdateDataButtonTooltipUC : UserControl
    {
        private bool updateDataNotification;

        public UpdateDataButtonTooltipUC()
        {
            this.InitializeComponent();
            this.TipText.Text = ResourceWrapper.UpdateDataTooltip;
        }

        /// <summary>True when the tip tells that the preview waits for an update.</summary>
        public bool UpdateDataNotification
        {
            get
            {
                return this.updateDataNotification;
            }

            set
            {
                this.updateDataNotification = value;
                this.TipText.Text = value ? ResourceWrapper.UpdateDataNotification : ResourceWrapper.UpdateDataTooltip;
            }
        }
    }
}
