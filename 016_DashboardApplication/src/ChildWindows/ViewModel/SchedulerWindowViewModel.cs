namespace DashboardApplication.ChildWindows.ViewModel
{
    using DashboardApplication.ViewModel;

    /// <summary>
    /// View model of the scheduler window: the data agent (its address and port) whose schedules
    /// the window is about.
    /// </summary>
    public class SchedulerWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the SchedulerWindowViewModel class for the data agent at
        /// the address and port given, as the publish window takes them.
        /// </summary>
        public SchedulerWindowViewModel(string ip, string port)
        {
            this.AgentIP = ip;
            this.AgentPort = port;
        }

        /// <summary>Gets the address of the data agent.</summary>
        public string AgentIP { get; private set; }

        /// <summary>Gets the port of the data agent.</summary>
        public string AgentPort { get; private set; }
    }
}
