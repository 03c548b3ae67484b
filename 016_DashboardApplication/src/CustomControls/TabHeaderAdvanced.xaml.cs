/*
 * A WPF tab header that shows one of three icons (report, control or data source), chosen by its
 * ContentType dependency property. Changing that property runs a callback that sets the icons'
 * visibility.
 */
#region USING DIRECTIVES

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// This class for creating custom tab header with close button.
    /// </summary>
    public partial class TabHeaderAdvanced
    {
        #region DATA MEMBERS

        /// <summary>
        /// The default is Dashboard, but WPF does not run the change callback for a default value,
        /// so the icons start as the XAML sets them until ContentType actually changes.
        /// </summary>
        public static readonly DependencyProperty ContentTypeProperty = DependencyProperty.Register("ContentType", typeof(TabContentType), typeof(TabHeaderAdvanced), new PropertyMetadata(TabContentType.Dashboard, (obj, args) =>
        {
            // The callback is static, so the instance whose value changed is recovered from the
            // sender.
            var control = obj as TabHeaderAdvanced;
            if(control != null)
            switch ((TabContentType)args.NewValue)
            {
                // Each case makes exactly one icon Visible and collapses the other two. A value
                // outside these three cases leaves the icons as they were.
                case TabContentType.Dashboard:
                    control.ReportIcon.Visibility = Visibility.Visible;
                    control.ControlIcon.Visibility = Visibility.Collapsed;
                    control.DataSourceIcon.Visibility = Visibility.Collapsed;
                    break;
                case TabContentType.Control:
                    control.ReportIcon.Visibility = Visibility.Collapsed;
                    control.ControlIcon.Visibility = Visibility.Visible;
                    control.DataSourceIcon.Visibility = Visibility.Collapsed;
                    break;
                case TabContentType.DataSource:
                    control.ReportIcon.Visibility = Visibility.Collapsed;
                    control.ControlIcon.Visibility = Visibility.Collapsed;
                    control.DataSourceIcon.Visibility = Visibility.Visible;
                    break;
            }
        }));

        #endregion

        /// <summary>
        /// This constructor for creating custom tab header with close button.
        /// </summary>
        public TabHeaderAdvanced()
        {
            // This builds the named icons that the callback uses, so it must run before
            // ContentType can change.
            InitializeComponent();
        }

        #region properties
        /// <summary>
        /// Gets or sets the ContentType whose icon the header shows.
        /// </summary>
        public TabContentType ContentType
        {
            get { return (TabContentType)GetValue(ContentTypeProperty); }
            // SetValue goes through the dependency property system, so bindings and styles reach
            // the callback too.
            set { SetValue(ContentTypeProperty, value); }
        }
        #endregion
    }
}
