/*
 * Plain holder for one widget's checked state, display name and internal name. Unlike the view
 * model types, its setters only assign and raise no change notification.
 */
using DashboardApplication.ViewModel;

namespace DashboardApplication.ChildWindows.ViewModel
{
    public class WidgetInformation
    {
        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        public string WidgetDisplayName
        {
            get { return _widgetDisplayName; }
            set { _widgetDisplayName = value; }
        }

        public string WidgetName
        {
            get { return _widgetName; }
            set { _widgetName = value; }
        }

        #region Data Members
        /// <summary>
        /// Defaults to false, so a new widget starts unchecked.
        /// </summary>
        private bool _isChecked;
        private string _widgetDisplayName;
        private string _widgetName;
        #endregion
    }
}
