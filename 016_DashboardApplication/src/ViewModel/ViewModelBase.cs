/*
 * Base for view models: it raises PropertyChanged notifications and, when disposed, unsubscribes
 * every handler attached to that event.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace DashboardApplication.ViewModel
{
    public class ViewModelBase : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        private bool _disposed;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so the handlers are only removed once.
            if (_disposed)
                return;

            if (disposing && PropertyChanged != null)
            {
                // GetInvocationList returns an array of the handlers, so removing them one by one
                // doesn't change the collection being looped over.
                foreach (var d in PropertyChanged.GetInvocationList())
                {
                    PropertyChanged -= (PropertyChangedEventHandler)d;
                }
            }

            _disposed = true;
        }
    }
}
