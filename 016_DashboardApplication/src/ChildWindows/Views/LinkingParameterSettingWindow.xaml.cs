/*
 * Code-behind for a modal window that edits linking parameters. The constructor creates a
 * LinkingParameterSettingViewModel, makes it the data context and binds IsClose two-way to the
 * view model's IsClose. The window closes when that flag turns true, but only once it has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using System.Timers;
using System.Windows.Markup;
using System.Diagnostics.CodeAnalysis;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for LinkingParameterSettingWindow.xaml
    /// </summary>
    public partial class LinkingParameterSettingWindow : DDModalWindow 
    {
        #region ViewModel
        LinkingParameterSettingViewModel _parameterViewModel;
        public LinkingParameterSettingViewModel ParameterSettingViewModel
        {
            get { return _parameterViewModel; }
            set { _parameterViewModel = value; }
        }
        #endregion

        #region ctor
        public LinkingParameterSettingWindow()
        {
            this.InitializeComponent();
            // The view model is created before the binding that uses it as Source.
            this.DataContext = ParameterSettingViewModel = new LinkingParameterSettingViewModel();

            this.SetBinding(IsCloseProperty, new System.Windows.Data.Binding("IsClose") { Source = ParameterSettingViewModel, Mode = System.Windows.Data.BindingMode.TwoWay });
        }
        #endregion

        #region properties
        /// <summary>
        /// Indicates whether to close or not
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty = DependencyProperty.Register(
            "IsClose", typeof(bool), typeof(LinkingParameterSettingWindow), new PropertyMetadata(false,
            (obj, args) =>
            {
                LinkingParameterSettingWindow window = obj as LinkingParameterSettingWindow;
                // Close is skipped if IsClose turns true before the window has loaded. Because the
                // callback fires only on a change, the value must go back to false and then to
                // true again to close the window later.
                if (window != null && (bool)args.NewValue && window.IsLoaded)
                {
                    window.Close();
                }
            })
        );

        /// <summary>
        /// Gets or Sets the IsClose property. This dependency property 
        /// indicates whether to close or not.
        /// </summary>
        public bool IsClose
        {
            get { return (bool)GetValue(IsCloseProperty); }
            set { SetValue(IsCloseProperty, value); }
        }

        #endregion 
    }
}
