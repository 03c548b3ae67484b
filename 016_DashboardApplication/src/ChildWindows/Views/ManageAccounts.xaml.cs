/*
 * Shows a modal window bound to a new ManageAccountsViewModel. Its IsClose property is bound
 * two-way to the view model's IsClose, so when the view model sets it to true, the property's
 * change callback closes the window.
 */
using DashboardApplication.ChildWindows.ViewModel;
using DashboardApplication.CustomControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DashboardApplication.ChildWindows.Views
{
    ///<summary>
    /// Interaction logic for ManageAccounts.xaml
    /// </summary>
    public partial class ManageAccounts : DDModalWindow
    {
        public ManageAccountsViewModel ManageAccountsViewModel
        {
            get => _manageAccountViewModel;
            set => _manageAccountViewModel = value;
        }
        ManageAccountsViewModel _manageAccountViewModel;
        public ManageAccounts()
        {
            InitializeComponent();
            ManageAccountsViewModel = new ManageAccountsViewModel();
            DataContext = ManageAccountsViewModel;
            // This two-way binding is the only path by which the view model closes the window.
            this.SetBinding(IsCloseProperty, new Binding("IsClose") { Source = ManageAccountsViewModel, Mode = BindingMode.TwoWay });
            ManageAccountsViewModel.IsRememberUserDetails = true;
        }

        public bool IsClose
        {
            get => (bool)GetValue(IsCloseProperty);
            set => SetValue(IsCloseProperty, value);
        }

        public static readonly DependencyProperty IsCloseProperty =
           DependencyProperty.Register("IsClose", typeof(bool), typeof(ManageAccounts),
           new PropertyMetadata(false, (obj, args) =>
           {
               // Only a new value of true closes the window; setting it to false does nothing.
               if ((bool)args.NewValue == true)
               {
                   (obj as ManageAccounts).Close();
               }
           }));
    }
}
