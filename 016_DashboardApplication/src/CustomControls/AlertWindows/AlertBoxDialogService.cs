/*
 * Implements IAlertBoxService by forwarding each call to the matching static AlertBox method and
 * returning its MessageBoxResult, keeping no state of its own. Callers that hold the interface can
 * show alerts without referencing AlertBox, and can be handed another implementation. Overloads
 * differ by whether they take an owner Window, a details string, an exception or a showCancel
 * flag.
 */
using System;
using System.Windows;

namespace DashboardApplication.CustomControls.AlertWindows
{
    public class AlertBoxDialogService : IAlertBoxService
    {
        /// <summary>
        /// Message, buttons, icon, default result and options pass through in the same order.
        /// </summary>
        public MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return AlertBox.Show(message, button, icon, defaultResult, options);
        }

        public MessageBoxResult Show(string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return AlertBox.Show(message, string.Empty, button, icon, defaultResult, options);
        }

        /// <summary>
        /// Here the default result comes before the icon, and it is forwarded to the AlertBox
        /// overload with that same order.
        /// </summary>
        public MessageBoxResult Show(string message, string mistake, MessageBoxButton button, MessageBoxResult defaultResults, MessageBoxImage icon, MessageBoxOptions options)
        {
            return AlertBox.Show(message, button, defaultResults, icon, options);
        }

        /// <summary>
        /// Combines a code, message, detail and exception in one alert; all five arguments go to
        /// AlertBox unchanged.
        /// </summary>
        public MessageBoxResult Show(string code, string message, string detail, Exception ex, MessageBoxImage icon)
        {
            return AlertBox.Show(code, message, detail, ex, icon);
        }

        /// <summary>
        /// Owner-taking overloads hand the Window to AlertBox as its first argument, otherwise
        /// mirroring their ownerless twins.
        /// </summary>
        public MessageBoxResult Show(Window owner, string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return AlertBox.Show(owner, message, button, icon, defaultResult, options);
        }

        public MessageBoxResult Show(Window owner, string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return AlertBox.Show(owner, message, string.Empty, button, icon, defaultResult, options);
        }

        /// <summary>
        /// ShowError takes either an exception with a message, or a message with details and a
        /// showCancel flag, each with an optional owner.
        /// </summary>
        public MessageBoxResult ShowError(Exception exception, string message, MessageBoxOptions options)
        {
            return AlertBox.ShowError(exception, message, options);
        }

        public MessageBoxResult ShowError(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowError(message, details, showCancel, options);
        }

        public MessageBoxResult ShowError(Window owner, Exception exception, string message, MessageBoxOptions options)
        {
            return AlertBox.ShowError(owner, exception, message, options);
        }

        public MessageBoxResult ShowError(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowError(owner, message, details, showCancel, options);
        }

        /// <summary>
        /// ShowInformation, ShowQuestion and ShowWarning share one shape: message, details,
        /// showCancel and options, with and without an owner, all forwarded unchanged.
        /// </summary>
        public MessageBoxResult ShowInformation(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowInformation(message, details, showCancel, options);
        }

        public MessageBoxResult ShowInformation(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowInformation(owner, message, details, showCancel, options);
        }

        public MessageBoxResult ShowQuestion(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowQuestion(message, details, showCancel, options);
        }

        public MessageBoxResult ShowQuestion(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowQuestion(owner, message, details, showCancel, options);
        }

        public MessageBoxResult ShowWarning(string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowWarning(message, details, showCancel, options);
        }

        public MessageBoxResult ShowWarning(Window owner, string message, string details, bool showCancel, MessageBoxOptions options)
        {
            return AlertBox.ShowWarning(owner, message, details, showCancel, options);
        }
    }
}
