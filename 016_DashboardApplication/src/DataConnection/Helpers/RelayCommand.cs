using System;

namespace DashboardApplication.DataConnection.Helpers
{
    /// <summary>
    /// The data connection views name the command from their own Helpers namespace; it is the
    /// application's <see cref="DashboardApplication.Helpers.RelayCommand"/>.
    /// </summary>
    public class RelayCommand : DashboardApplication.Helpers.RelayCommand
    {
        public RelayCommand(Action<object> execute)
            : base(execute)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
            : base(execute, canExecute)
        {
        }
    }
}
