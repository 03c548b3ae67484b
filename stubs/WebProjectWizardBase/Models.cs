// Stand-in for the maker's web project wizard base library (WebProjectWizardBase), which cannot be
// had: the shared configuration, the feature and product items and the command that part 010 uses.
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace WebProjectWizardBase
{
    /// <summary>
    /// The running wizard's project settings, read by the logging and the dialog.
    /// </summary>
    public static class ProjectConfig
    {
        public static string solutionPath = string.Empty;
        public static string projectName = string.Empty;
        public static string log4NetConfig = string.Empty;
        public static string platformName = string.Empty;
    }

    /// <summary>
    /// A feature offered in the dialog, checked or not.
    /// </summary>
    public class Feature : INotifyPropertyChanged
    {
        private bool isChecked;

        public string Text { get; set; }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsChecked"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// A product of the SDK that a project can use.
    /// </summary>
    public class Product
    {
    }

    /// <summary>
    /// A command that runs the given action when its condition allows; WPF asks the condition
    /// again on its own input events.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute)
            : this(parameter => execute(), canExecute)
        {
        }

        public RelayCommand(Action<object> execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
