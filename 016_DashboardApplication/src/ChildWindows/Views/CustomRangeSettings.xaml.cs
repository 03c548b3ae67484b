/*
 * A modal dialog for a custom range setting, built around a DashboardEjCard that is passed to its
 * view model. The window closes when the view model sets IsClose, through a two-way binding.
 * Dispose hands disposal on to the view model and then drops the window's reference to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using DashboardApplication.Modules.Controls;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for CustomRangeSettings.xaml
    /// </summary>
    public partial class CustomRangeSettings : DDModalWindow
    {

        #region Properties

        /// <summary>
        /// The window closes only when the new value is true; false is ignored.
        /// </summary>
        public static readonly DependencyProperty IsCloseProperty =
            DependencyProperty.Register(
                "IsClose",
               typeof(bool),
                typeof(CustomRangeSettings),
                new PropertyMetadata(false,
                    new PropertyChangedCallback((obj, args) =>
                    {
                        if ((bool)args.NewValue)
                        {
                            (obj as CustomRangeSettings).Close();
                        }
                    })
                ));

        public bool IsClose
        {
            get
            {
                return (bool)GetValue(IsCloseProperty);
            }
            set
            {
                SetValue(IsCloseProperty, value);
            }
        }


        #endregion Properties

        public CustomRangeViewModel ViewModel { get; set; }

        #region Constructor

       /// <summary>
       /// The card is not kept by the window; only the view model built from it holds it.
       /// </summary>
       public CustomRangeSettings(DashboardEjCard EjCard)
        {
            InitializeComponent();
            DataContext = ViewModel = new CustomRangeViewModel(EjCard);
            // DataContext is the same object as ViewModel at this point, so the binding watches
            // the view model's IsClose.
            SetBinding(IsCloseProperty, new Binding() { Source = DataContext, Path = new PropertyPath("IsClose"), Mode = BindingMode.TwoWay });
        }

        #endregion Constructor
        /// <summary>
        /// After this call ViewModel is null, so a second call, or any later use of the property,
        /// throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            ViewModel.Dispose();
            ViewModel = null;
        }
    }
}
