/*
 * Exposes the dashboard label to its tool bar as one bindable property.
 */
#region Namespaces

using DashboardApplication.Modules.Controls;

#endregion

namespace DashboardApplication.ViewModel.ToolBars
{
    public class LabelToolBarViewModel : ViewModelBase
    {
        #region Private Members

        DashboardLabel label;

        #endregion

        #region Public Properties

        public DashboardLabel Label
        {
            get
            {
                return this.label;
            }

            set
            {
                this.label = value;
                // Every assignment raises the notice, so the tool bar rebinds to the new label.
                this.OnPropertyChanged("Label");
            }
        }

        #endregion

        #region Constructor

        #endregion
    }
}
