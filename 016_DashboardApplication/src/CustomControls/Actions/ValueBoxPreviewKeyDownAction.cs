/*
 * Filters keys for the value box of a DesignViewExpressions control, marking a key handled to
 * block it and unhandled to let it reach the box; any exception is logged and shown in an alert.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace DashboardApplication.CustomControls.Actions
{
    ///<summary>
    ///
    /// An action captures the input key values to the control.
    /// </summary>
    public class ValueBoxPreviewKeyDownAction : TargetedTriggerAction<DesignViewExpressions>
    {
        #region Overrides
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Invoke(object parameter)
        {
            KeyEventArgs eventArgs = parameter as KeyEventArgs;

            try
            {
                // Allowed keys are top-row and keypad digits, Left, Right, Back, Delete, and
                // OemPeriod only while ValueBoxText is non-null and has no '.', so with "1.5" a
                // second period is blocked.
                if ((eventArgs.Key >= Key.D0 && eventArgs.Key <= Key.D9) ||
                    (eventArgs.Key >= Key.NumPad0 && eventArgs.Key <= Key.NumPad9) ||
                    (this.Target.DesignViewExpressionsViewModel.ValueBoxText != null &&
                        !this.Target.DesignViewExpressionsViewModel.ValueBoxText.Contains(".") && eventArgs.Key == Key.OemPeriod)
                    || eventArgs.Key == Key.Left || eventArgs.Key == Key.Right
                    || eventArgs.Key == Key.Back || eventArgs.Key == Key.Delete)
                {
                    // Shift plus an allowed key is blocked, since Shift with a top-row digit types
                    // a symbol; the test requires Modifiers to equal Shift exactly, so Shift
                    // together with Ctrl passes.
                    if (Keyboard.Modifiers != ModifierKeys.Shift)
                        eventArgs.Handled = false;
                    else
                        eventArgs.Handled = true;
                }
                else
                    eventArgs.Handled = true;
            }
            catch (NullReferenceException exception)
            {
                // A null eventArgs, Target or view model can end here, shown with the error icon.
                ExceptionLog.WriteExceptionLog(exception, null, "Invoke");
                AlertBox.Show(exception, MessageBoxImage.Error);
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, null, "Invoke");
                AlertBox.Show(exception.Message, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }
        #endregion
    }
}
