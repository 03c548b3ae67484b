using Syncfusion.Dashboard.Base.Filter;
using System.Windows;

namespace DashboardApplication.ViewModel
{
    /// <summary>
    /// Defines the <see cref="FilterNameModel" />
    /// </summary>
    public class FilterNameModel : DependencyObject
    {
        #region Fields
        /// <summary>
        /// Defines the DisplayNameProperty
        /// </summary>
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(FilterNameModel), new PropertyMetadata(null));

        /// <summary>
        /// Defines the IsInEditModeProperty
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(FilterNameModel), new PropertyMetadata(false));
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DisplayName
        /// </summary>
        public string DisplayName
        {
            // DisplayName is a dependency property, so it can be a binding target and be animated
            // or styled directly. Its default is null rather than an empty string, so callers
            // should treat a new instance as having no name yet.
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsInEditMode
        /// </summary>
        public bool IsInEditMode
        {
            // IsInEditMode starts as false, so a new entry is in display mode until something sets
            // the flag.
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }
        #endregion
    }
}
