/*
 * Starts the "Dot_Loading" storyboard from the control's resources when IsBusy becomes true and
 * stops it when IsBusy becomes false. The constructor looks up the storyboard once and keeps it in
 * sb. The IsBusy change callback then reads sb to begin or stop the animation.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace DashboardApplication.CustomControls
{
    /// <summary>
    /// Interaction logic for LoadingIndicator.xaml
    /// </summary>
    /// 
    public partial class LoadingIndicator : UserControl, INotifyPropertyChanged
    {
        internal Storyboard sb;
        public LoadingIndicator()
        {
            InitializeComponent();
            // FindResource throws if no resource with this key can be found, so the control
            // depends on its XAML defining "Dot_Loading".
            sb = (Storyboard)this.FindResource("Dot_Loading");
        }
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(LoadingIndicator), new PropertyMetadata(false, (DependencyObject obj, DependencyPropertyChangedEventArgs args) =>
          {
              LoadingIndicator loadingIndicator = obj as LoadingIndicator;
              if (loadingIndicator != null)
              {
                  var curValue = (bool)args.NewValue;
                  // If IsBusy is set while InitializeComponent is still running, sb is not
                  // assigned yet, so this check skips the storyboard for that change.
                  if (loadingIndicator.sb != null)
                  {
                      if (curValue)
                          loadingIndicator.sb.Begin();
                      else
                          loadingIndicator.sb.Stop();
                  }
              }
          }));
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">Name of the changed property</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The event is null when no handler is attached, so it is raised only when a handler
            // is present.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
