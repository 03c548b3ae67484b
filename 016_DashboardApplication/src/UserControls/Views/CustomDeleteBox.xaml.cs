/*
 * Code-behind for a modal delete confirmation window that creates its own view model and shows a
 * warning icon. The view model asks for the window to close by setting IsWindowClosed. A one-way
 * binding copies that flag into IsWindowClose, and its change callback calls Close.
 */
using DashboardApplication.ViewModel;
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DashboardApplication.UserControls.Views
{
    /// <summary>
    /// Interaction logic for CustomDeleteBox.xaml
    /// </summary>
    public partial class CustomDeleteBox : DashboardApplication.CustomControls.DDModalWindow
    {
        /// <summary>
        /// The callback runs only when the value actually changes, and it closes the window only on
        /// true. Setting the property to false leaves the window open.
        /// </summary>
        public static readonly DependencyProperty IsWindowCloseProperty = DependencyProperty.Register("IsWindowClose", typeof(bool), typeof(CustomDeleteBox),
         new PropertyMetadata(false, (obj, args) =>
         {

             var wnd = obj as CustomDeleteBox;
             if (wnd != null && (bool)args.NewValue)
             {
                 wnd.Close();
             }
         }));

        public CustomDeleteBoxViewModel ViewModel { get; set; }

        public bool IsWindowClose
        {
            get { return (bool)GetValue(IsWindowCloseProperty); }
            set { SetValue(IsWindowCloseProperty, value); }
        }

        public CustomDeleteBox()
        {
            this.InitializeComponent();
            // The view model is created before the binding below, which reads
            // ViewModel.IsWindowClosed from this window rather than from DataContext.
            this.DataContext = this.ViewModel = new CustomDeleteBoxViewModel();
            this.SetBinding(IsWindowCloseProperty, new System.Windows.Data.Binding() { Path = new PropertyPath("ViewModel.IsWindowClosed"), Source = this, Mode = System.Windows.Data.BindingMode.OneWay });
            //To set the warning image
            BitmapImage bi3 = new BitmapImage();
            // BitmapImage properties may only be set between BeginInit and EndInit. The image
            // loads from the pack URI of a resource compiled into the application.
            bi3.BeginInit();
            bi3.CacheOption = BitmapCacheOption.Default;
            bi3.UriSource = new Uri(@"pack://application:,,,/Resources/icon_confirmation.png", UriKind.RelativeOrAbsolute);
            bi3.EndInit();
            ImagePlaceHolder.Source = bi3;
        }
    }
}
