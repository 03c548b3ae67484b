namespace DashboardApplication.ViewModel.FieldCustomization
{
    using System;

    /// <summary>
    /// Default measure selector event args class to store the status,whether it is created or not
    /// </summary>
    public class DefaultMeasureSelectorEventArgs : EventArgs
    {
        /// <summary>
        /// Boolean value to indicate whether the customize button is clicked or not
        /// </summary>
        public bool IsCreated
        {
            // Set by the handler to report whether the customization was created.
            get;
            set;
        }
    }
}
