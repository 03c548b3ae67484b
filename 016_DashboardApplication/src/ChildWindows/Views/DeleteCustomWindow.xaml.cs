/*
 * A modal dialog that lists custom widgets for deletion and uses a DeleteWidgetViewModel as its
 * data context. The view model closes the window by setting IsClose, which is bound two-way to the
 * window's own property. Before the window closes, every widget in the view model's collection is
 * unchecked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using Syncfusion.Dashboard.Base.Serialization;

namespace DashboardApplication.ChildWindows.Views
{
    /// <summary>
    /// Interaction logic for DeleteCustomWindow.xaml
    /// </summary>
    public partial class DeleteCustomWindow : DDModalWindow
    {
        #region Member
        /// <summary>
        /// Backing field for DeleteViewModel.
        /// </summary>
        private DeleteWidgetViewModel _delete; 
        #endregion Member

        #region Properties 

        public static readonly DependencyProperty IsCloseProperty =
           DependencyProperty.Register(
               "IsClose",
              typeof(bool),
               typeof(DeleteCustomWindow),
               new PropertyMetadata(false,
                   new PropertyChangedCallback((obj, args) =>
                   {
                       // The sender is always this window type, since the property is registered
                       // on DeleteCustomWindow.
                       DeleteCustomWindow ucview = (obj as DeleteCustomWindow);
                       if ((bool)args.NewValue)
                       {
                           // Check marks are cleared only on the closing path. Each
                           // CustomWidgetProperties in the collection gets IsChecked false, so
                           // none stays marked once the window is closed.
                           foreach (CustomWidgetProperties item in ucview.DeleteViewModel.CustomWidgetCollection)
                           {
                               item.IsChecked = false;
                           }
                           ucview.Close();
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

        /// <summary>
        /// This view model is also the DataContext and the source of the IsClose binding.
        /// </summary>
        public DeleteWidgetViewModel  DeleteViewModel
        {
            get
            {
                return _delete;
            }
            set
            {
                _delete = value;
            }
        }
        #endregion Properties
         
        #region Constructor

        public DeleteCustomWindow()
        {
            InitializeComponent();
            DataContext = DeleteViewModel = new DeleteWidgetViewModel();
            // The binding must follow the assignment above, because its Source is read from
            // DeleteViewModel at this point.
            SetBinding(IsCloseProperty, new Binding() { Source = DeleteViewModel, Path = new PropertyPath("IsClose"), Mode = BindingMode.TwoWay });
        }

        #endregion Constructor
    }
}
