using System;
using System.ComponentModel;
using System.Windows;

namespace DashboardConnectionSwitcher.ViewModel
{
    /// <summary>
    /// View model base class used for binding decendent model classes.
    /// </summary>
    public class ViewModelBase : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Check the dispose status of view model base
        /// </summary>
        private bool disposed;

        #region Events

        /// <summary>
        /// Raised on property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Dispose

        /// <summary>
        /// Dispose the view model instance.
        /// </summary>
        public void Dispose()
        {
            // Disposing detaches every PropertyChanged subscriber, so bindings on this object stop
            // receiving updates afterwards.
            this.Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Invoke the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, which is also its state after Dispose.
            if (this.PropertyChanged != null)
            {
                // initiate property changed event
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Dispose the view model base
        /// </summary>
        /// <param name="disposing">Check to dispose the objects in view model base.</param>
        private void Dispose(bool disposing)
        {
            // A second call to Dispose does nothing.
            if (this.disposed)
            {
                return;
            }
            else if (disposing)
            {
                // Remove the event handlers
                if (this.PropertyChanged != null)
                {
                    // GetInvocationList returns a copy, so handlers can be removed inside the
                    // loop.
                    foreach (Delegate del in this.PropertyChanged.GetInvocationList())
                    {
                        this.PropertyChanged -= (PropertyChangedEventHandler)del;
                    }
                }
            }

            this.disposed = true;
        }
        #endregion
    }
}
