using System;
using System.Windows.Input;

namespace DashboardConnectionSwitcher.Helper
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'. 
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        /// <summary>
        /// Created on first access and then shared by every caller of ComboboxChange.
        /// </summary>
        private static RoutedUICommand comboboxChange;
        /// <summary>
        /// This property is used to list the combobox change
        /// </summary>
        public static RoutedUICommand ComboboxChange
        {
            get
            {
                comboboxChange = comboboxChange ?? new RoutedUICommand("ComboboxChange", "ComboboxChange", typeof(RelayCommand));
                return comboboxChange;
            }
        }
        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                // Rejected here, so Execute can invoke the delegate without a null check.
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        /// <summary>
        /// Subscribers are attached to CommandManager.RequerySuggested, so WPF re-queries
        /// CanExecute on its own input and focus events. The command never raises this event
        /// itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// This methodused to check the condition
        /// </summary>
        /// <param name="parameter">pass the object</param>
        /// <returns>returns the condition</returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command can always execute.
            return _canExecute == null ? true : _canExecute.Invoke(parameter);
        }
        /// <summary>
        /// This methodused to execute the state of program.
        /// </summary>
        /// <param name="parameter">pass the parameter</param>
        public void Execute(object parameter)
        {
            _execute.Invoke(parameter);
        }
        #endregion // ICommand Members
    }
}
