/*
 * Declares a Prism pub-sub event whose payload is an EventArgs subclass carrying a single
 * IsCreated flag.
 */
using System;
using Prism.Events;

namespace DashboardApplication.ViewModel.FieldCustomization
{
    public class WeightedAverageEventArgs : EventArgs
    {
        public bool IsCreated { get; set; }
    }

    public class WeightedAverageExecution : PubSubEvent<WeightedAverageEventArgs>
    {

    }
}
