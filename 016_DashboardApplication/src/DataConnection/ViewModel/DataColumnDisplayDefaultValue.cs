/*
 * Holds one display text and one value text that views can bind to. Each text's setter stores the
 * new value and then calls OnPropertyChanged with the property's name. OriginDisplayParameter is a
 * plain auto-property.
 */
using System.Windows;
using System.Windows.Controls;

namespace DashboardApplication.DataConnection.ViewModel
{
    public class DataColumnDisplayDefaultValue : DashboardApplication.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Unlike DisplayParameter and ValueParameter, setting this calls no OnPropertyChanged, so
        /// no change is announced for it.
        /// </summary>
        public string OriginDisplayParameter { get; set; }

        /// <summary>
        /// DisplayParameter
        /// </summary>
        private string displayParameter;
        /// <summary>
        /// Gets or sets DisplayParameter
        /// </summary>
        public string DisplayParameter
        {
            get { return displayParameter; }
            set
            {
                displayParameter = value;
                // The string passed must match the property name exactly, so renaming the property
                // means updating this literal too.
                OnPropertyChanged("DisplayParameter");                
            }
        }

        /// <summary>
        /// ValueParameter
        /// </summary>
        private string valueParameter;
        /// <summary>
        /// Gets or sets ValueParameter
        /// </summary>
        public string ValueParameter
        {
            get { return valueParameter; }
            set
            {
                valueParameter = value;
                OnPropertyChanged("ValueParameter");
            }
        }
    }
}
