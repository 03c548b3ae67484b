/*
 * Declares six Show overloads for the designer's alert box. Each returns the MessageBoxResult the
 * user chose, and most leave defaultResult and options at None unless given. Two overloads take an
 * owner window first, and one takes an error code with an exception instead of a button choice.
 */
using System;
using System.Windows;

namespace DashboardApplication.CustomControls.AlertWindows
{
    /// <summary>
    /// Shows the designer's alert box; view models take it so that they do not open windows
    /// themselves.
    /// </summary>
    public interface IAlertBoxService
    {
        MessageBoxResult Show(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None);

        MessageBoxResult Show(string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None);

        /// <summary>
        /// Unlike the overloads around it, defaultResults comes before icon here and nothing is
        /// optional, so callers must pass all six arguments in this order.
        /// </summary>
        MessageBoxResult Show(string message, string mistake, MessageBoxButton button, MessageBoxResult defaultResults, MessageBoxImage icon, MessageBoxOptions options);

        /// <summary>
        /// Has no button parameter, so callers cannot choose which buttons the box shows.
        /// </summary>
        MessageBoxResult Show(string code, string message, string detail, Exception ex, MessageBoxImage icon);

        MessageBoxResult Show(Window owner, string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None);

        MessageBoxResult Show(Window owner, string message, string details, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None, MessageBoxOptions options = MessageBoxOptions.None);
    }
}
