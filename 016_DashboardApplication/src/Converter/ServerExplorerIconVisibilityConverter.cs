/*
 * Chooses the visibility of a server explorer icon from five bound values: the node kind, a server
 * string, and a server, user name and password that are compared with the current user on the main
 * window's UserInfoViewModel. Only DsServer and DIPServer nodes can come out visible; every other
 * case ends as Collapsed.
 */
namespace DashboardApplication.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using DashboardApplication.DesignLayout.ViewModel;
    using DashboardApplication.Serialization;

    /// <summary>
    /// Convert dip and dashboard icon visibility
    /// </summary>
    public class ServerExplorerIconVisibilityConverter : IMultiValueConverter
    {
       
        /// <summary>
        /// Convert icon visibility from user info
        /// </summary>
        /// <param name="value">The binding value</param>
        /// <param name="targetType">The target binding type</param>
        /// <param name="parameter">The converter parameter</param>
        /// <param name="culture">The converter culture</param>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The current user is read from the application's main window at each conversion
            // instead of being passed in through the binding.
            MainWindow main = System.Windows.Application.Current.MainWindow as MainWindow;
            // All five values must be present, and the server, user name and password must equal
            // those of the current user, before the logged-in rules apply.
            if (value[0] != null && value[1] != null && value[2] != null && value[3] != null && value[4] != null && main.UserInfoViewModel.CurrentUser != null && main.UserInfoViewModel.CurrentUser.Server!=null &&
                main.UserInfoViewModel.CurrentUser.Server == value[2].ToString() && main.UserInfoViewModel.CurrentUser.UserName == value[3].ToString() && main.UserInfoViewModel.CurrentUser.Password == value[4].ToString())
            {
                // Example: logged in to server S with the second value also S, a DsServer node
                // collapses; if the second value is another server, no inner branch matches and it
                // still falls through to Collapsed.
                if ((ServerNode)value[0] == ServerNode.DsServer && main.UserInfoViewModel.CurrentUser.Server == (string)value[1])
                {
                    return Visibility.Collapsed;
                }
                else if ((ServerNode)value[0] == ServerNode.DIPServer)
                {
                    return Visibility.Visible;
                }
            }
            else if (value[0] != null && value[1] != null)
            {
                // Without a matching login, any DsServer or DIPServer node that has a second value
                // is shown.
                if ((ServerNode)value[0] == ServerNode.DsServer || (ServerNode)value[0] == ServerNode.DIPServer)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
